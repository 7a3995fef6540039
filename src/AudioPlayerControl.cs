using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;
using System.Xml.Serialization;
using AudioDeviceManager;

namespace SonicStudioMB
{
    /// <summary>
    /// Defines the <see cref="AudioPlayerControl" />.
    /// </summary>
    public partial class AudioPlayerControl : UserControl
    {
        /// <summary>
        /// Defines the AudioPlayer.
        /// </summary>
        private NahimicAudioPlayer AudioPlayer;
        /// <summary>
        /// Defines the AudioUpdateProgressValueTimer.
        /// </summary>
        private DispatcherTimer AudioUpdateProgressValueTimer;
        /// <summary>
        /// Defines the _isInitialized.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Written only by the progress timer on the UI thread, in the range 0 to 100 while a clip
        /// is loaded, and pushed straight into the progress bar by OnProgressValueChanged.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register("ProgressValue", typeof(double), typeof(AudioPlayerControl), new UIPropertyMetadata(0.0, OnProgressValueChanged));
        /// <summary>
        /// The <see cref="FileNameList"/>.
        /// </summary>
        public static readonly DependencyProperty FileNameListProperty =
            DependencyProperty.Register("FileNameList", typeof(FileNameList), typeof(AudioPlayerControl),
            new FrameworkPropertyMetadata(new FileNameList(), OnFileNameListChanged) { BindsTwoWayByDefault = true });
        /// <summary>
        /// The <see cref="ForceApplicationName" />.
        /// </summary>
        public static readonly DependencyProperty ForceApplicationNameProperty =
            DependencyProperty.Register("ForceApplicationName", typeof(string), typeof(AudioPlayerControl), new UIPropertyMetadata(null, OnForceApplicationNameChanged));

        /// <summary>
        /// The OnFileNameListChanged.
        /// </summary>
        /// <param name="d">The d<see cref="DependencyObject"/>.</param>
        /// <param name="e">The e<see cref="DependencyPropertyChangedEventArgs"/>.</param>
        private static void OnFileNameListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AudioPlayerControl"/> class.
        /// </summary>
        public AudioPlayerControl()
        {
            // Players, the timer and handlers are created in UserControl_Loaded rather than here,
            // so a control that is never loaded holds no audio resources.
            InitializeComponent();
        }

        /// <summary>
        /// The UserControl_Loaded.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/>.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again each time the control re-enters the visual tree, and the flag
            // keeps a second player, timer and set of handlers from being created; Uninit clears
            // it so a reload starts fresh.
            if (!_isInitialized)
            {
                    // Create a new AudioPlayer
                    AudioPlayer = new NahimicAudioPlayer();

                    // Set the button content
                    AudioPlayerPlayPauseButton.Content = "PLAY";
                    // The button text doubles as state: "PLAY" means the next click starts
                    // playback and "PAUSE" means it pauses, so every path that stops playback must
                    // reset both Content and IsChecked.
                    AudioPlayerPlayPauseButton.IsChecked = false;

                    // Set the ComboBox
                    AudioPlayerComboBox.ItemsSource = this.FileNameList;
                    // The list is read once here, so entries added after load still appear in the
                    // ComboBox but do not change the enabled or collapsed state set below.
                    if (FileNameList.Count > 0)
                    {
                        AudioPlayerComboBox.SelectedItem = FileNameList[0];

                        // With a single clip there is nothing to choose, so the chooser is hidden
                        // while that clip stays selected.
                        if (FileNameList.Count == 1)
                            AudioPlayerComboBox.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // With no clips, the click handlers would read a null SelectedItem, so
                        // both buttons are disabled instead.
                        AudioPlayerPlayPauseButton.IsEnabled = false;
                        AudioPlayerStopButton.IsEnabled = false;
                    }


                    // Monitor changes in the selected item and stop the player when a new item is selected
                    AudioPlayerComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(AudioPlayerComboBox_SelectionChanged);

                    //If we play a clip, we'll update a progress bar to help the user know where the song is during play
                    //We'll update each 50ms - so like 20times per second
                    AudioUpdateProgressValueTimer = new DispatcherTimer();
                    // The timer runs for as long as the control is initialized, even while nothing
                    // plays; each tick costs only a position read.
                    AudioUpdateProgressValueTimer.Tick += new EventHandler(messageTimer_Tick);
                    AudioUpdateProgressValueTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                    // Each tick at 50 ms gives about 20 progress updates per second.
                    AudioUpdateProgressValueTimer.Start();

                    //Make sure the We shutdown during player uninit - that helpus resolve the crash when we quit the app while playing some clip
                    Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
                    //We are good
                    _isInitialized = true;
            }
        }

        /// <summary>
        /// The Dispatcher_ShutdownStarted.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            // The application can shut down without raising Unloaded, so the player is also
            // released here; Uninit tolerates being called twice.
            Uninit();
        }

        /// <summary>
        /// The UserControl_Unloaded.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/>.</param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading releases the player, so a later Loaded builds a new one instead of reusing
            // a disposed instance.
            Uninit();
        }

        /// <summary>
        /// The Uninit.
        /// </summary>
        private void Uninit()
        {
            // Unload only if needed
            if (_isInitialized == true)
            {
                    //We don't need the timer anymore - stop updating the progress value
                    AudioUpdateProgressValueTimer.Stop();
                    //Stop monitoring for selected item changes
                    AudioPlayerComboBox.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(AudioPlayerComboBox_SelectionChanged);
                    //Stop listening for shutdown - the next Loaded hooks it again
                    Dispatcher.ShutdownStarted -= new EventHandler(Dispatcher_ShutdownStarted);

                    //We may have some clip playing - stop it
                    if (AudioPlayer != null)
                    {
                        // Stop comes before Dispose so a clip that is still playing is halted
                        // before its resources are released; the field is then nulled so the timer
                        // tick treats the control as idle.
                        AudioPlayer.Stop();
                        AudioPlayer.Dispose();
                        AudioPlayer = null;
                    }

                    //We are not initialized anymore
                    _isInitialized = false;
            }
        }

        /// <summary>
        /// The AudioPlayerComboBox_SelectionChanged.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="SelectionChangedEventArgs"/>.</param>
        private void AudioPlayerComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Check for a change (the equality operation is invalid)
            if ((e.AddedItems.Count == 1) && (e.RemovedItems.Count == 1) && (e.AddedItems[0] != e.RemovedItems[0]))
            {
                // Stop the player
                AudioPlayer.Stop();
                // Set the button content
                AudioPlayerPlayPauseButton.Content = "PLAY";
                // Set the button state
                AudioPlayerPlayPauseButton.IsChecked = false;
            }
        }

        /// <summary>
        /// The messageTimer_Tick.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void messageTimer_Tick(object sender, EventArgs e)
        {
            // The player is null after Uninit, so the bar reads 0 rather than touching a disposed
            // player.
            if (AudioPlayer != null)
            {
                //Update the progress value - our progress value goes from 0 to 100
                ProgressValue = (AudioPlayer.Position * 100f) / AudioPlayer.Size;

                //Is the clip finished?
                if ((AudioPlayer.Position == 0) && (AudioPlayerPlayPauseButton.Content.Equals("PAUSE") == true))
                {
                    //Yes - set the button content
                    AudioPlayerPlayPauseButton.Content = "PLAY";
                    //Set the button state
                    AudioPlayerPlayPauseButton.IsChecked = false;
                }
            }
            else
            {
                // Keeps the bar at 0 whenever no player exists.
                ProgressValue = 0;
           }
        }

        /// <summary>
        /// Gets or sets the ProgressValue.
        /// </summary>
        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the FileNameList.
        /// </summary>
        public FileNameList FileNameList
        {
            get { return (FileNameList)GetValue(FileNameListProperty); }
            set { SetValue(FileNameListProperty, value); }
        }
        /// <summary>
        /// Gets or sets the ForceApplicationName.
        /// </summary>
        public string ForceApplicationName
        {
            get { return (string)GetValue(ForceApplicationNameProperty); }
            set { SetValue(ForceApplicationNameProperty, value); }
        }

        /// <summary>
        /// The ButtonPlayPause_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/>.</param>
        private void ButtonPlayPause_Click(object sender, RoutedEventArgs e)
        {
            // Only the play/pause toggle is wired to this handler, so the cast holds.
            ToggleButton toggleButton = (ToggleButton)sender;

            //Are we waiting for a Play operation?
            if (toggleButton.Content.Equals("PLAY"))
            {
                // A failed load or play leaves the text at "PLAY" and unchecks the toggle, so the
                // UI never shows a pause state for a clip that is not playing.
                try
                {
                    //Load the pending file name first
                    if (AudioPlayer.Position == 0)
                        AudioPlayer.Load(((FileEntry)AudioPlayerComboBox.SelectedItem).Path, ForceApplicationName);

                    //Play the file
                    AudioPlayer.Play();

                    //Set the button content
                    toggleButton.Content = "PAUSE";
                }

                catch
                {
                    //Set the button state
                    toggleButton.IsChecked = false;
                }
            }
            else
            {
                //Pause the AudioPlayer
                AudioPlayer.Pause();
                //Set the button content
                toggleButton.Content = "PLAY";
            }
        }

        /// <summary>
        /// The ButtonStop_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="RoutedEventArgs"/>.</param>
        private void ButtonStop_Click(object sender, RoutedEventArgs e)
        {
            //Stop the AudioPlayer
            AudioPlayer.Stop();
            //Set the button content
            AudioPlayerPlayPauseButton.Content = "PLAY";
            //Set the button state
            AudioPlayerPlayPauseButton.IsChecked = false;
        }

        /// <summary>
        /// The OnProgressValueChanged.
        /// </summary>
        /// <param name="d">The d<see cref="DependencyObject"/>.</param>
        /// <param name="e">The e<see cref="DependencyPropertyChangedEventArgs"/>.</param>
        private static void OnProgressValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only registered on ProgressValueProperty of this class, so d is always an
            // AudioPlayerControl.
            AudioPlayerControl audioPlayerControl = (AudioPlayerControl)d;
            double newValue = (double)e.NewValue;
            audioPlayerControl.AudioPlayerProgressBar.Value = newValue;
        }

        /// <summary>
        /// The OnForceApplicationNameChanged.
        /// </summary>
        /// <param name="d">The d<see cref="DependencyObject"/>.</param>
        /// <param name="e">The e<see cref="DependencyPropertyChangedEventArgs"/>.</param>
        private static void OnForceApplicationNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The new value is read but not forwarded anywhere; the player gets
            // ForceApplicationName only when a clip is loaded in ButtonPlayPause_Click.
            AudioPlayerControl audioPlayerControl = (AudioPlayerControl)d;
            string newForceApplicationName = (string)e.NewValue;
        }
    }
}
