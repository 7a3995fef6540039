using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// The advanced-equalizer pop-up of the Sonic Studio tab: one slider a band.
    /// </summary>
    public partial class AdvancedEQControl : UserControl
    {
        public AdvancedEQControl()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
