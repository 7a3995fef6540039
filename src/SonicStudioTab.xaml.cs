/*
 * Code-behind for a tab whose buttons reveal two overlay panels, a profile pop-up and an advanced
 * EQ panel, by making them visible, and open a modal storage window. The overlays stay open until
 * ClosePopups collapses both of them, which happens when the control unloads or when outside code
 * calls it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// This tab is the main entry point for the Sonic Studio functionality 
    /// </summary>
    public partial class SonicStudioTab : UserControl
    {
        #region Constructors
        /// <summary>
        /// SonicStudioTab constructor
        /// </summary>
        public SonicStudioTab()
        {
            // InitializeComponent builds the XAML tree, so named elements such as ProfilePopUp and
            // AdvanceEQ exist only after this call.
            InitializeComponent();
        }
        #endregion  // Constructors

        #region Events

        private void ProfileManagerAddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ProfilePopUp.Visibility = Visibility.Visible;
        }

        private void ProfileResetBtn_Click(object sender, EventArgs e)
        {

        }

        private void ProfileDeleteBtn_Click(object sender, RoutedEventArgs e)
        {

        }


        private void ButtonEQ_Click(object sender, RoutedEventArgs e)
        {

        }

        private void EQParamButton_Click(object sender, RoutedEventArgs e)
        {
            AdvanceEQ.Visibility = Visibility.Visible;
        }

        private void Storage_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this handler until the storage window closes, so the window is
            // modal.
            StorageWindow storageWindow = new StorageWindow();
            storageWindow.ShowDialog();
        }

        private void UserControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collapsing the overlays here means that a reloaded tab starts with neither overlay
            // showing.
            ClosePopups();
        }

        /// <summary>
        /// Public so host code can dismiss both overlays, and repeated calls only re-set them to
        /// Collapsed.
        /// </summary>
        public void ClosePopups()
        {
            AdvanceEQ.Visibility = Visibility.Collapsed;
            ProfilePopUp.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
