// Stand-in: where the settings library hands its controls the effect-settings service. Here it is
// the in-memory stand-in service of NahimicSettingsControlLib.
using NahimicSettingsControlLib;

namespace NahimicSettingsWPFControls
{
    /// <summary>
    /// Holds the one settings service that the program's windows share.
    /// </summary>
    public static class NahimicSettingsControl
    {
        public static INahimicSettings s_NahimicSettings = new NahimicSettings();
    }
}
