using System.Windows;
using System.Windows.Controls;

using SonicStudio;

namespace AudioCaptureNotificationWPFControls
{
    /// <summary>
    /// The broadcasting switch: shows the capture-notification state of the audio device when
    /// loaded, and sets it when checked or unchecked.
    /// </summary>
    public class AudioCaptureNotificationStateCheckBox : CheckBox
    {
        private readonly AudioCaptureNotificationService _service = new AudioCaptureNotificationService();

        public AudioCaptureNotificationStateCheckBox()
        {
            Loaded += AudioCaptureNotificationStateCheckBox_Loaded;
        }

        private void AudioCaptureNotificationStateCheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            IsChecked = _service.State;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            _service.State = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            _service.State = false;
        }
    }
}
