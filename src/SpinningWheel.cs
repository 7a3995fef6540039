using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Logique d'interaction pour SpinningWheel.xaml
    /// </summary>
    public partial class SpinningWheel : UserControl
    {
        /// <summary>
        /// The markup holds only an empty grid, so this control draws nothing.
        /// </summary>
        public SpinningWheel()
        {
            InitializeComponent();
        }
    }
}
