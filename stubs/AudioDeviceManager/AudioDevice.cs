// Stand-in: the audio-device library that comes with the audio driver, which can't be had here.
// It reads the default endpoint of a data flow through NAudio's Core Audio wrappers.
using System;
using NAudio.CoreAudioApi;

namespace AudioDeviceManager
{
    /// <summary>
    /// The endpoint form factors of the Core Audio API, in their numeric order.
    /// </summary>
    public enum EAudioDeviceType
    {
        RemoteNetworkDevice,
        Speakers,
        LineLevel,
        Headphones,
        Microphone,
        Headset,
        Handset,
        UnknownDigitalPassthrough,
        SPDIF,
        DigitalAudioDisplayDevice,
        UnknownFormFactor,
    }

    /// <summary>
    /// The default endpoint of one data flow, taken when the object is made.
    /// </summary>
    public class AudioDevice : IDisposable
    {
        private readonly MMDeviceEnumerator _enumerator = new MMDeviceEnumerator();

        public AudioDevice(DataFlow dataFlow)
        {
            if (_enumerator.HasDefaultAudioEndpoint(dataFlow, Role.Console))
                Device = _enumerator.GetDefaultAudioEndpoint(dataFlow, Role.Console);
        }

        /// <summary>
        /// Null when the flow has no default endpoint.
        /// </summary>
        internal MMDevice Device { get; private set; }

        /// <summary>
        /// Null when the flow has no default endpoint.
        /// </summary>
        public string ID
        {
            get { return Device == null ? null : Device.ID; }
        }

        /// <summary>
        /// The device path of the adapter that the endpoint's first connector leads to, which holds
        /// the adapter's hardware id, e.g. "{2}.\\?\hdaudio#func_01&amp;ven_10ec...".
        /// </summary>
        public string Hwid
        {
            get
            {
                if (Device == null)
                    return null;
                DeviceTopology topology = Device.DeviceTopology;
                if (topology.ConnectorCount == 0)
                    return null;
                Connector connector = topology.GetConnector(0);
                return connector.IsConnected ? connector.ConnectedToDeviceId : null;
            }
        }

        /// <summary>
        /// The endpoint's form factor; UnknownFormFactor when there is none.
        /// </summary>
        public EAudioDeviceType Type
        {
            get
            {
                if (Device == null || !Device.Properties.Contains(PropertyKeys.PKEY_AudioEndpoint_FormFactor))
                    return EAudioDeviceType.UnknownFormFactor;
                return (EAudioDeviceType)Convert.ToInt32(Device.Properties[PropertyKeys.PKEY_AudioEndpoint_FormFactor].Value);
            }
        }

        /// <summary>
        /// The driver's own type of the endpoint; without the driver, the form factor.
        /// </summary>
        public EAudioDeviceType NahimicType
        {
            get { return Type; }
        }

        public void Dispose()
        {
            if (Device != null)
            {
                Device.Dispose();
                Device = null;
            }
            _enumerator.Dispose();
        }
    }
}
