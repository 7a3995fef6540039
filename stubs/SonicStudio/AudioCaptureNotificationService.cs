// Stand-in: the audio device's capture-notification (broadcasting) service, which can't be had
// here. It only holds the state, one for the whole process, as the device holds one.
namespace SonicStudio
{
    public class AudioCaptureNotificationService
    {
        private static bool s_state;

        /// <summary>
        /// Whether capture notification (broadcasting) is on.
        /// </summary>
        public bool State
        {
            get { return s_state; }
            set { s_state = value; }
        }
    }
}
