/*
 * A tutorial page for broadcasting. Its Info is built on the first read and then cached. Info
 * gives the localization key of the page title and the main window tab the page belongs to.
 */
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Interaction logic for BroadcastingTutorialStep.xaml
    /// </summary>
    public partial class BroadcastingTutorialStep : TutorialStep
    {
        private TutorialStepInfo _info;

        public BroadcastingTutorialStep()
        {
            InitializeComponent();
        }

        public override TutorialStepInfo Info
        {
            get
            {
                // The info is built on first access only, so every later read returns the same
                // instance.
                if (_info == null)
                    BuildInfo();
                return _info;
            }
        }

        private void BuildInfo()
        {
            _info = new TutorialStepInfo();
            _info.TitleKeyLoc = "BroadcastingTutorialLoc";
            _info.DedicatedTab = MainWindow.ETab.kBroadcasting;
        }
    }
}
