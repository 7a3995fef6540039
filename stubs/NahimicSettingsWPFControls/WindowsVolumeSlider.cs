// Stand-in: the settings library's volume slider, which can't be had here. It sets the Windows
// master volume of the endpoint it is given, through NAudio.
using System.Windows;
using System.Windows.Controls;
using AudioDeviceManager;

namespace NahimicSettingsWPFControls
{
    /// <summary>
    /// A slider from 0 to 100 that shows and sets the master volume of its AudioDevice.
    /// </summary>
    public class WindowsVolumeSlider : Slider
    {
        public static readonly DependencyProperty AudioDeviceProperty =
            DependencyProperty.Register("AudioDevice", typeof(AudioDevice), typeof(WindowsVolumeSlider),
            new UIPropertyMetadata(null, OnAudioDeviceChanged));

        public AudioDevice AudioDevice
        {
            get { return (AudioDevice)GetValue(AudioDeviceProperty); }
            set { SetValue(AudioDeviceProperty, value); }
        }

        public WindowsVolumeSlider()
        {
            Minimum = 0;
            Maximum = 100;
        }

        /// <summary>
        /// A new device moves the slider to that device's current volume.
        /// </summary>
        private static void OnAudioDeviceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowsVolumeSlider slider = (WindowsVolumeSlider)d;
            AudioDevice device = (AudioDevice)e.NewValue;
            if (device != null && device.Device != null)
                slider.Value = device.Device.AudioEndpointVolume.MasterVolumeLevelScalar * slider.Maximum;
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            AudioDevice device = AudioDevice;
            if (device != null && device.Device != null)
                device.Device.AudioEndpointVolume.MasterVolumeLevelScalar = (float)(newValue / Maximum);
        }
    }
}
