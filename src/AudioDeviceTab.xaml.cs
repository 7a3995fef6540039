/*
 * Code-behind for a tab that shows an audio device with a toggle button, a volume slider inside a
 * border and a location label. Setting AudioDevice enables the toggle only when there is a device
 * and hands the device to the slider. Checking the toggle shows the slider border and unchecking
 * collapses it. Disabling the toggle unchecks it, and losing focus unchecks it unless focus went
 * to a Slider, so the slider closes in both cases.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using AudioDeviceManager;


namespace SonicStudioMB
{
	/// <summary>
	/// Interaction logic for AudioDeviceTab.xaml
	/// </summary>
	public partial class AudioDeviceTab : UserControl
	{
		// Using a DependencyProperty as the backing store for AudioDevice.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty AudioDeviceProperty = DependencyProperty.Register("AudioDevice", typeof(AudioDevice), typeof(AudioDeviceTab),
																		new UIPropertyMetadata(null, OnAudioDeviceChanged));

		/// <summary>
		/// The toggle is enabled only while there is a device, and the slider sets its volume.
		/// </summary>
		private static void OnAudioDeviceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			AudioDeviceTab self = (AudioDeviceTab)d;
			AudioDevice device = (AudioDevice)e.NewValue;
			// Setting null disables the toggle; the IsEnabledChanged handler then unchecks it, and
			// the Unchecked handler collapses the slider border.
			self.PART_ToggleButton.IsEnabled = (null != device);
			self.PART_VolumeSlider.AudioDevice = device;
		}

		public AudioDevice AudioDevice
		{
			get { return (AudioDevice)GetValue(AudioDeviceProperty); }
			set { SetValue(AudioDeviceProperty, value); }
		}

		public AudioDeviceTab()
			: base()
		{
			this.InitializeComponent();

			this.PART_ToggleButton.Checked += new RoutedEventHandler(toggleBtn_Checked);
			this.PART_ToggleButton.Unchecked += new RoutedEventHandler(toggleBtn_Unchecked);
			// The Checked and Unchecked handlers are the only code here that changes the slider
			// border's visibility.
			this.PART_ToggleButton.IsEnabledChanged += new DependencyPropertyChangedEventHandler(PART_ToggleButton_IsEnabledChanged);
		}

		void PART_ToggleButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ToggleButton tb = (ToggleButton)sender;
			bool isEnabled = (bool)e.NewValue;
			// Keeps a disabled toggle from leaving the slider open.
			if (false == isEnabled)
				tb.IsChecked = false;
		}

		private void toggleBtn_Checked(object sender, RoutedEventArgs e)
		{
			PART_SliderBorder.Visibility = Visibility.Visible;
		}

		private void toggleBtn_Unchecked(object sender, RoutedEventArgs e)
		{
			PART_SliderBorder.Visibility = Visibility.Collapsed;
		}

		public bool VisibleGeoLocation
		{
			get { return (bool)GetValue(VisibleGeoLocationProperty); }
			set { SetValue(VisibleGeoLocationProperty, value); }
		}

		/// <summary>
		/// Defaults to true, so the label stays visible until the property is set to false.
		/// </summary>
		public static readonly DependencyProperty VisibleGeoLocationProperty =
			DependencyProperty.Register("VisibleGeoLocation", typeof(bool), typeof(AudioDeviceTab), 
			new UIPropertyMetadata(true, OnVisibleGeoLocationChanged));

		private static void OnVisibleGeoLocationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			AudioDeviceTab self = (AudioDeviceTab)d;
			bool visibleGeoLocation = (bool)e.NewValue;
			// Hidden is used and not Collapsed, so the label keeps its layout space.
			self.PART_GeoLocationLabel.Visibility = (true == visibleGeoLocation) ? Visibility.Visible : Visibility.Hidden;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Each template part replaces its field only when the template supplies one of the
			// right type; otherwise the field set by InitializeComponent stays.
			ToggleButton toggleBtn = this.GetTemplateChild("PART_ToggleButton") as ToggleButton;
			if (null != toggleBtn)
				this.PART_ToggleButton = toggleBtn;

			NahimicSettingsWPFControls.WindowsVolumeSlider volumeSlider = this.GetTemplateChild("PART_VolumeSlider") as NahimicSettingsWPFControls.WindowsVolumeSlider;
			if (null != volumeSlider)
				this.PART_VolumeSlider = volumeSlider;

			Label geoLocationLabel = this.GetTemplateChild("PART_GeoLocationLabel") as Label;
			if (null != geoLocationLabel)
				this.PART_GeoLocationLabel = geoLocationLabel;
		}

		public bool? IsChecked
		{
			get
			{
				return PART_ToggleButton.IsChecked;
			}
			set
			{
				PART_ToggleButton.IsChecked = value;
			}
		}

		private void UserControl_LostFocus(object sender, RoutedEventArgs e)
		{
			DependencyObject focusScope = FocusManager.GetFocusScope(this);
			IInputElement focusWithin = FocusManager.GetFocusedElement(focusScope);
			// Compares the exact type, so a focused element whose class derives from Slider still
			// closes the slider.
			if (null == focusWithin || focusWithin.GetType() != typeof(Slider))
				PART_ToggleButton.IsChecked = false;
		}
	}
}
