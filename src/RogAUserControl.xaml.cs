using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Shows one RogA: its name, and a delete button while it can be deleted.
    /// </summary>
    public partial class RogAUserControl : UserControl
    {
        public static readonly DependencyProperty RogAProperty =
            DependencyProperty.Register("RogA", typeof(RogA), typeof(RogAUserControl), new UIPropertyMetadata(null, OnRogAChanged));

        public RogA RogA
        {
            get { return (RogA)GetValue(RogAProperty); }
            set { SetValue(RogAProperty, value); }
        }

        /// <summary>
        /// Raised by the delete button; it bubbles, with this control as its OriginalSource.
        /// </summary>
        public static readonly RoutedEvent DeleteRequestEvent =
            EventManager.RegisterRoutedEvent("DeleteRequest", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RogAUserControl));

        public event RoutedEventHandler DeleteRequest
        {
            add { AddHandler(DeleteRequestEvent, value); }
            remove { RemoveHandler(DeleteRequestEvent, value); }
        }

        public RogAUserControl()
        {
            InitializeComponent();
        }

        private static void OnRogAChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RogAUserControl)d).RogAPanel.DataContext = e.NewValue;
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(DeleteRequestEvent, this));
        }
    }
}
