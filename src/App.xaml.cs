using System;
using System.Windows;

namespace SonicStudioMB
{
    /// <summary>
    /// The program's start: reads the switches, loads the UI language and shows MainWindow.
    /// </summary>
    public partial class App : Application
    {
        private readonly LanguageManager.Manager _languageManager = new LanguageManager.Manager();

        /// <summary>
        /// Set by the -audio switch: MainWindow opens on the Sonic Studio tab.
        /// </summary>
        public static bool ShowAudio { get; private set; }

        /// <summary>
        /// Set by the -mic switch: MainWindow opens on the Perfect Voice tab.
        /// </summary>
        public static bool ShowMic { get; private set; }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            foreach (string arg in e.Args)
            {
                if (string.Equals(arg, "-audio", StringComparison.OrdinalIgnoreCase))
                    ShowAudio = true;
                else if (string.Equals(arg, "-mic", StringComparison.OrdinalIgnoreCase))
                    ShowMic = true;
            }

            _languageManager.InitializeUILanguage(Resources);
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            _languageManager.UninitializeUILanguage();
        }
    }
}
