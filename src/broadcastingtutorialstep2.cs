/*
 * Defines a broadcasting tutorial step as a WPF control. The constructor loads its markup and sets
 * its highlighter id. Reading Info builds a TutorialStepInfo with a title key and the broadcasting
 * tab as its dedicated tab.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SonicStudioMB
{
    public partial class BroadcastingTutorialStep2 : TutorialStep
    {
        #region Fields

        private TutorialStepInfo _info;

        #endregion

        #region Ctors

        public BroadcastingTutorialStep2()
        {
            InitializeComponent();
            this.HighlighterId = "BroadcastingActivation";
        }

        #endregion

        #region Public Methods

        public override TutorialStepInfo Info
        {
            get
            {
                // The info is built only on the first read and cached in _info, so every later
                // read returns that same object.
                if (_info == null)
                {
                    BuildInfo();
                }

                return _info;
            }
        }

        #endregion

        #region Private Methods

        private void BuildInfo()
        {
            _info = new TutorialStepInfo();
            _info.TitleKeyLoc = "BroadcastingWizardLoc";
            _info.DedicatedTab = MainWindow.ETab.kBroadcasting;
        }

        #endregion
    }
}
