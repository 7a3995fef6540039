using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SonicStudioMB
{
    /// <summary>
    /// Lists the RogAs of its RogAStorage, and deletes one from the storage when its item asks.
    /// </summary>
    public partial class RogAListView : UserControl
    {
        private RogAStorage _rogAStorage;

        public ObservableCollection<RogA> RogAList { get; } = new ObservableCollection<RogA>();

        public RogAListView()
        {
            InitializeComponent();
            RogAItemsControl.ItemsSource = RogAList;
            RogAItemsControl.AddHandler(RogAUserControl.DeleteRequestEvent, new RoutedEventHandler(RogAUserControl_DeleteRequest));
        }

        /// <summary>
        /// The list is loaded when the storage is set, and again on each change the storage
        /// raises, such as becoming ready.
        /// </summary>
        public RogAStorage RogAStorage
        {
            get
            {
                return _rogAStorage;
            }
            set
            {
                if (_rogAStorage != null)
                {
                    _rogAStorage.PropertyChanged -= RogAStorage_PropertyChanged;
                }
                _rogAStorage = value;
                if (_rogAStorage != null)
                {
                    _rogAStorage.PropertyChanged += RogAStorage_PropertyChanged;
                }
                LoadRogAs();
            }
        }

        private void RogAStorage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.Invoke(LoadRogAs);
        }

        private void LoadRogAs()
        {
            RogAList.Clear();
            if (_rogAStorage != null)
            {
                foreach (RogA rogA in _rogAStorage.RogAs)
                {
                    RogAList.Add(rogA);
                }
            }
        }

        /// <summary>
        /// Shows a saved RogA in place of one of the same name.
        /// </summary>
        public void AddRogA(RogA rogA)
        {
            foreach (RogA sameName in RogAList.Where(item => item.Name == rogA.Name).ToList())
            {
                RogAList.Remove(sameName);
            }
            RogAList.Add(rogA);
        }

        private void RogAUserControl_DeleteRequest(object sender, RoutedEventArgs e)
        {
            RogA rogA = ((RogAUserControl)e.OriginalSource).RogA;
            _rogAStorage.DeleteRogA(rogA);
            RogAList.Remove(rogA);
        }
    }
}
