/*
 * Hosts the main window: it keeps one render and one capture audio device whose hardware IDs match
 * the configured list, and opens single preference and tutorial side windows. Init, run on Loaded,
 * registers this window for Windows audio endpoint notifications and runs the first device scan.
 * Each add, remove, state or default change queues a new scan on the UI dispatcher. Uninit, run on
 * Unloaded or dispatcher shutdown, unregisters, disposes both devices and closes the side windows.
 * The isInitialized flag makes repeated Init or Uninit calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NAudio;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using SonicStudioMB.Controls;

namespace SonicStudioMB
{
    public partial class MainWindow : Window, INotifyPropertyChanged, IMMNotificationClient
    {
        // Variables
        private MMDeviceEnumerator _mmEnumerator;
        /// <summary>
        /// Set only by Init and cleared only by Uninit, so Loaded, Unloaded and shutdown can each
        /// fire without doing the work twice.
        /// </summary>
        private bool isInitialized = false;
        private Controls.PreferenceWindow _prefWindow;
        private TutorialWindow _tutorialWindow;

        // Constructor
        public MainWindow()
        {
            InitializeComponent();
            // Uninit also runs here because Unloaded is not guaranteed to fire when the
            // application shuts down.
            Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
        }

        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            Uninit();
        }

        // INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // RenderDevice
        private AudioDeviceManager.AudioDevice _RenderDevice = null;
        public AudioDeviceManager.AudioDevice RenderDevice
        {
            get
            {
                return _RenderDevice;
            }

            set
            {
                _RenderDevice = value;
                // Bindings get a change notice on every set, including a set to null.
                OnPropertyChanged("RenderDevice");
            }
        }

        // CaptureDevice
        private AudioDeviceManager.AudioDevice _CaptureDevice = null;
        public AudioDeviceManager.AudioDevice CaptureDevice
        {
            get
            {
                return _CaptureDevice;
            }

            set
            {
                _CaptureDevice = value;
                OnPropertyChanged("CaptureDevice");
            }
        }

        // UI Event Handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowInTaskbar = true;
            this.ShowActivated = true;
            Init();

            // When both flags are set, ShowAudio wins; when neither is set, the tab control keeps
            // its default selection.
            if(App.ShowAudio)
            {
                NavigationTabControl.SelectedItem = SonicStudioTabItem;
            }
            else if (App.ShowMic)
            {
                NavigationTabControl.SelectedItem = PerfectVoiceTabItem;
            }

            if(AppSettings.FirstLaunch)
            {
                // The flag is cleared before the tutorial is opened.
                AppSettings.FirstLaunch = false;
                ShowTutorialWindow();
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Uninit();
        }

        private void PreferencesButton_Click(object sender, RoutedEventArgs e)
        {
            // Only one preference window exists at a time; a second click brings the open one
            // forward instead of creating another.
            if(_prefWindow == null)
            {
                _prefWindow = new Controls.PreferenceWindow();
                _prefWindow.Unloaded += new RoutedEventHandler(PrefWindow_Unloaded);
            }
            _prefWindow.Show();
            _prefWindow.Activate();
            // Position is set after Show, so ActualWidth holds the laid-out width; the window sits
            // flush against the main window's left edge.
            _prefWindow.Left = this.Left - _prefWindow.ActualWidth;
            _prefWindow.Top = this.Top;
            // Clamps to the screen origin: with the main window at Left 100 and a 300-wide
            // preference window, Left becomes -200 and then 0.
            _prefWindow.Left = Math.Max(_prefWindow.Left, 0);
            _prefWindow.Top = Math.Max(_prefWindow.Top, 0);
        }

        private void PrefWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the field lets the next click create a fresh window once this one has
            // closed.
            _prefWindow = null;
        }

        public void ShowTutorialWindow()
        {
            if(_tutorialWindow == null)
            {
                _tutorialWindow = new TutorialWindow();
                _tutorialWindow.Unloaded += new RoutedEventHandler(TutorialWindow_Unloaded);
                // Manual startup location keeps WPF from repositioning the window, so the Left and
                // Top set below take effect.
                _tutorialWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            _tutorialWindow.Show();
            _tutorialWindow.Activate();
            _tutorialWindow.Left = this.Left - _tutorialWindow.ActualWidth;
            _tutorialWindow.Top = this.Top;
            _tutorialWindow.Left = Math.Max(_tutorialWindow.Left, 0);
            _tutorialWindow.Top = Math.Max(_tutorialWindow.Top, 0);
        }

        private void TutorialWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            _tutorialWindow = null;
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // Initiators/Destructors
        private void Init()
        {
            if (isInitialized == false)
            {
                // The enumerator stays in a field so the same instance can unregister the callback
                // in Uninit.
                _mmEnumerator = new MMDeviceEnumerator();
                if (_mmEnumerator != null)
                {
                    _mmEnumerator.RegisterEndpointNotificationCallback(this);
                }
                UpdateDevicesList();
                isInitialized = true;
            }
        }

        private void Uninit()
        {
            if (isInitialized == true)
            {
                // Devices are disposed before the callback is unregistered, and the flag is
                // cleared before the side windows close.
                DisposeAllDevices();
                if (_mmEnumerator != null)
                {
                    _mmEnumerator.UnregisterEndpointNotificationCallback(this);
                    _mmEnumerator = null;
                }
                isInitialized = false;

                if(_prefWindow != null)
                {
                    _prefWindow.Close();
                    _prefWindow = null;
                }
                if (_tutorialWindow != null)
                {
                    _tutorialWindow.Close();
                    _tutorialWindow = null;
                }
            }
        }

        // IMMNotificationClient Members
        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {
            // The endpoint callback may arrive off the UI thread. BeginInvoke queues the rescan
            // and returns at once, so a burst of events queues one rescan per event.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(delegate ()
            {
                UpdateDevicesList();
            }));
        }

        public void OnDeviceAdded(string pwstrDeviceId)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(delegate ()
            {
                UpdateDevicesList();
            }));
        }

        public void OnDeviceRemoved(string deviceId)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(delegate ()
            {
                UpdateDevicesList();
            }));
        }

        public void OnDeviceStateChanged(string deviceId, DeviceState newState)
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(delegate ()
            {
                UpdateDevicesList();
            }));
        }

        /// <summary>
        /// Property changes on an endpoint do not trigger a rescan.
        /// </summary>
        public void OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
        {
        }

        private void HeaderGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void DisposeAllDevices()
        {
            // Only the fields are cleared here, without PropertyChanged, so bindings are not
            // notified by this method alone.
            if (_RenderDevice != null)
            {
                _RenderDevice.Dispose();
                _RenderDevice = null;
            }

            if (_CaptureDevice != null)
            {
                _CaptureDevice.Dispose();
                _CaptureDevice = null;
            }
        }

        /// <summary>
        /// Rebuilds both devices from scratch: it disposes the old ones, creates one AudioDevice
        /// per data flow, then keeps each only if its hardware ID contains one of the '|'-separated
        /// configured IDs, compared case-insensitively.
        /// </summary>
        private void UpdateDevicesList()
        {
            DisposeAllDevices();

            // Setting through the properties raises PropertyChanged, so the UI sees the devices as
            // gone until a match is found.
            RenderDevice = null;
            CaptureDevice = null;

            var renderAudioDevice = new AudioDeviceManager.AudioDevice(DataFlow.Render); 
            var captureAudioDevice = new AudioDeviceManager.AudioDevice(DataFlow.Capture);

            // With an empty configured list, no device is chosen, both properties stay null and
            // both new devices are disposed below.
            if (AppConfig.SupportedHwids.Length > 0)
            {
                var hwids = AppConfig.SupportedHwids.Split('|');
                foreach (String hwid in hwids)
                {
                    // For example, a configured list "abc|DEF" matches a render Hwid containing
                    // "def" on the second pass. A render endpoint of type SPDIF is never chosen,
                    // and the first matching ID wins.
                    if (RenderDevice == null
                        && renderAudioDevice.ID != null
                        && renderAudioDevice.Hwid != null
                        && renderAudioDevice.Hwid.ToLower().Contains(hwid.ToLower())
                        && renderAudioDevice.Type != AudioDeviceManager.EAudioDeviceType.SPDIF)
                    {
                        RenderDevice = renderAudioDevice;
                    }

                    // A capture endpoint is skipped when its NahimicType equals LineLevel.
                    if (CaptureDevice == null
                        && captureAudioDevice.ID != null
                        && captureAudioDevice.Hwid != null
                        && captureAudioDevice.Hwid.ToLower().Contains(hwid.ToLower())
                        && captureAudioDevice.NahimicType != AudioDeviceManager.EAudioDeviceType.LineLevel)
                    {
                        CaptureDevice = captureAudioDevice;
                    }

                    if (RenderDevice != null && CaptureDevice != null)
                    {
                        // Early return is only reached when both new devices were chosen, so
                        // nothing is left to dispose.
                        return;
                    }
                }
            }

            // An endpoint that was not chosen is released here, as nothing else holds it.
            if (RenderDevice != renderAudioDevice)
                renderAudioDevice.Dispose();
            if (CaptureDevice != captureAudioDevice)
                captureAudioDevice.Dispose();
        }

        private bool _IsVisibleGeoLocation = false;
        /// <summary>
        /// The setter raises no PropertyChanged, so bindings read this value only when they first
        /// evaluate it.
        /// </summary>
        public bool VisibleGeoLocation
        {
            get
            {
                return _IsVisibleGeoLocation;
            }

            set
            {
                _IsVisibleGeoLocation = value;
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //clean focusable elements when click on non focusable region.
            DependencyObject scope = FocusManager.GetFocusScope(this);
            FocusManager.SetFocusedElement(scope, null);
            // Clears keyboard focus as well as the scope's logical focus.
            Keyboard.ClearFocus();
        }

        public void GoToTab(ETab tab)
        {
            // Popups are closed before the tab switch so none stay open over the new tab.
            SonicStudioTabControl.ClosePopups();
            // An ETab value not listed here leaves the current selection unchanged.
            switch (tab)
            {
                case ETab.kSonicStudio:
                    NavigationTabControl.SelectedItem = SonicStudioTabItem;
                    break;
                case ETab.kPerfectVoice:
                    NavigationTabControl.SelectedItem = PerfectVoiceTabItem;
                    break;
                case ETab.kBroadcasting:
                    NavigationTabControl.SelectedItem = BroadcastingTabItem;
                    break;
            }
        }

        /// <summary>
        /// Each value maps to one tab in GoToTab's switch.
        /// </summary>
        public enum ETab
        {
            kSonicStudio,
            kPerfectVoice,
            kBroadcasting,
        }
    }
}
