/*
 * Code-behind for a user control whose constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Interaction logic for UnsupportedDeviceOverlay.xaml
    /// </summary>
    public partial class UnsupportedDeviceOverlay : UserControl
    {
        public UnsupportedDeviceOverlay()
        {
            // Builds the markup's elements, so it must run first.
            InitializeComponent();
        }
    }
}
