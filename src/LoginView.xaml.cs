using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Signs in to the online storage, keeping the user id, the password and the auto-login
    /// choice in AppSettings.
    /// </summary>
    public partial class LoginView : UserControl
    {
        public CloudRogAStorage CloudStorage { get; set; }

        public LoginView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the fields from AppSettings, and signs in by itself when auto-login is set and
        /// the storage is not signed in yet.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UserIdTextBox.Text = AppSettings.AWS_UserID;
            PasswordBox.Password = AppSettings.AWS_Password;
            AutoLoginCheckBox.IsChecked = AppSettings.AWS_AutoLogin;

            if (AppSettings.AWS_AutoLogin && CloudStorage != null && !CloudStorage.IsReady)
            {
                SignIn();
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            SignIn();
        }

        /// <summary>
        /// An empty user id or password is refused with a message, and no sign-in is tried.
        /// </summary>
        private void SignIn()
        {
            string userId = UserIdTextBox.Text;
            string password = PasswordBox.Password;
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
            {
                MessageBox.Show((string)FindResource("LoginEmptyLoc"));
                return;
            }

            if (CloudStorage.SignIn(userId, password))
            {
                AppSettings.AWS_UserID = userId;
                AppSettings.AWS_Password = password;
                AppSettings.AWS_AutoLogin = AutoLoginCheckBox.IsChecked == true;
            }
            else
            {
                MessageBox.Show((string)FindResource("LoginFailedLoc"));
            }
        }
    }
}
