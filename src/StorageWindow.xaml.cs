/*
 * A window that hosts the storage UI. Its own button closes it, and pressing the left mouse button
 * on its grid drags it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SonicStudioMB
{
    /// <summary>
    /// Interaction logic for StorageWindow.xaml
    /// </summary>
    public partial class StorageWindow : Window {
        public StorageWindow() {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // DragMove needs the left button to be down, which holds inside this handler.
            DragMove();
        }
    }
}
