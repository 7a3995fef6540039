using System.Windows;
using System.Windows.Controls;

using NahimicSettingsControlLib;
using NahimicSettingsWPFControls;

namespace SonicStudioMB
{
    /// <summary>
    /// The add-profile pop-up of the Sonic Studio tab.
    /// </summary>
    public partial class ProfileManager : UserControl
    {
        public ProfileManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a profile of the typed name and closes; an empty name is refused with a message and
        /// the pop-up stays open.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string name = ProfileNameTextBox.Text;
            if (string.IsNullOrWhiteSpace(name))
            {
                MessageBox.Show((string)FindResource("ProfileNameEmptyLoc"));
                return;
            }

            INSProfile profile;
            NahimicSettingsControl.s_NahimicSettings.AddProfile(name, out profile);
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Close()
        {
            ProfileNameTextBox.Clear();
            Visibility = Visibility.Collapsed;
        }
    }
}
