/*
 * Walks a fixed array of tutorial steps, starting with the first when constructed. ShowStep puts a
 * step in the content area, ties its title to the resource key in its Info, and has MainWindow
 * switch to the step's tab. It then searches MainWindow's logical tree for an element whose
 * HighlighterId attached property matches the step's, and gives that element an orange glow. Only
 * one element glows at a time: its own Effect is kept and restored when the step changes or the
 * window closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace SonicStudioMB
{
    /// <summary>
    /// Walks the tutorial steps one at a time, switching the main window to each step's tab and
    /// highlighting the main-window element that a step names.
    /// </summary>
    public partial class TutorialWindow : Window
    {
        #region HighlighterId

        /// <summary>
        /// Marks a main-window element with the id that a step's HighlighterId names.
        /// </summary>
        public static readonly DependencyProperty HighlighterIdProperty =
            DependencyProperty.RegisterAttached("HighlighterId", typeof(string), typeof(TutorialWindow), new PropertyMetadata(null));

        public static string GetHighlighterId(DependencyObject element)
        {
            return (string)element.GetValue(HighlighterIdProperty);
        }

        public static void SetHighlighterId(DependencyObject element, string value)
        {
            element.SetValue(HighlighterIdProperty, value);
        }

        #endregion

        #region Fields

        /// <summary>
        /// The array order is the order the user walks; the button states are derived from its
        /// length, so entries can be added without other changes.
        /// </summary>
        private readonly TutorialStep[] _steps =
        {
            new AudioDevicesTutorialStep(),
            new PerfectVoiceTutorialStep(),
            new BroadcastingTutorialStep(),
            new BroadcastingTutorialStep2(),
        };
        private int _stepIndex;
        /// <summary>
        /// The element glowing now and, below, its Effect before the glow; both are null while
        /// nothing is highlighted.
        /// </summary>
        private UIElement _highlighted;
        private Effect _highlightedEffect;

        #endregion

        public TutorialWindow()
        {
            InitializeComponent();
            ShowStep(0);
        }

        #region Private Methods

        private void ShowStep(int index)
        {
            // The previous element is restored first; otherwise its saved Effect would be
            // overwritten and its glow would stay.
            ClearHighlight();
            _stepIndex = index;
            TutorialStep step = _steps[index];
            StepContentControl.Content = step;

            TextBlock title = step.FindName("TitleTextBlock") as TextBlock;
            // A resource reference follows the resource, so the title changes with the UI language
            // while the step is shown.
            if (title != null)
                title.SetResourceReference(TextBlock.TextProperty, step.Info.TitleKeyLoc);

            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            if (mainWindow != null)
            {
                mainWindow.GoToTab(step.Info.DedicatedTab);
                // A step without a HighlighterId only switches the tab.
                if (step.HighlighterId != null)
                    Highlight(FindHighlighted(mainWindow, step.HighlighterId));
            }

            // With four steps, index 0 disables Previous and index 3 disables Next, which keeps
            // the indexes the buttons pass within the array.
            PreviousButton.IsEnabled = index > 0;
            NextButton.IsEnabled = index < _steps.Length - 1;
        }

        /// <summary>
        /// Searches the logical tree, so elements on tabs not shown yet are found too.
        /// </summary>
        private static UIElement FindHighlighted(DependencyObject parent, string id)
        {
            // Depth-first: a matching child is returned before its own children are searched, so
            // the first match in tree order wins.
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                if (child is UIElement && GetHighlighterId(child) == id)
                    return (UIElement)child;

                UIElement found = FindHighlighted(child, id);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void Highlight(UIElement element)
        {
            // No element carries the id, so nothing glows and _highlighted stays null.
            if (element == null)
                return;

            _highlighted = element;
            _highlightedEffect = element.Effect;
            // A ShadowDepth of 0 centres the shadow, making an even glow on every side.
            element.Effect = new DropShadowEffect { Color = Colors.Orange, ShadowDepth = 0, BlurRadius = 20 };
        }

        private void ClearHighlight()
        {
            if (_highlighted != null)
            {
                _highlighted.Effect = _highlightedEffect;
                _highlighted = null;
                _highlightedEffect = null;
            }
        }

        #endregion

        #region Events

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(_stepIndex - 1);
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            ShowStep(_stepIndex + 1);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The highlighted element belongs to MainWindow and outlives this window, so its
            // Effect is put back here.
            ClearHighlight();
        }

        #endregion
    }
}
