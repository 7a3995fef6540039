namespace SonicStudioMB
{
    /// <summary>
    /// What a tutorial step shows: the resource key of its title and the main-window tab it is
    /// about.
    /// </summary>
    public class TutorialStepInfo
    {
        public string TitleKeyLoc { get; set; }
        public MainWindow.ETab DedicatedTab { get; set; }
    }
}
