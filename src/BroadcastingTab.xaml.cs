/*
 * Code-behind for a user control whose constructor only loads the layout defined in XAML.
 */
using SonicStudio;
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Interaction logic for BroadcastingTab.xaml
    /// </summary>
    public partial class BroadcastingTab : UserControl
    {
        public BroadcastingTab()
        {
            // Builds the markup's elements, so it must run first.
            InitializeComponent();
        }
    }
}
