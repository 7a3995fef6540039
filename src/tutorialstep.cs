/*
 * Abstract base for tutorial steps: a UserControl with overridable step info and highlighter id.
 */
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    public abstract class TutorialStep : UserControl
    {
        #region Public Properties

        public virtual TutorialStepInfo Info { get; set; }
        public virtual string HighlighterId { get; set; }

        #endregion
    }
}
