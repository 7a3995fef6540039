namespace SonicStudioMB
{
    /// <summary>
    /// The hardware that this build supports.
    /// </summary>
    static class AppConfig
    {
        /// <summary>
        /// '|'-separated fragments of the adapters' hardware ids, matched case-insensitively;
        /// "HDAUDIO" matches the on-board High Definition Audio adapters.
        /// </summary>
        public static string SupportedHwids = "HDAUDIO";
    }
}
