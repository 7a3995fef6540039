// Stand-in: the audio-device library's clip player, which can't be had here. It plays the file
// through NAudio on the default output device; the effects engine that applicationName is meant
// for is not part of it.
using System;
using NAudio.Wave;

namespace AudioDeviceManager
{
    /// <summary>
    /// Position and Size are in bytes of the decoded clip. Position is 0 again once a clip is
    /// stopped or has played to its end.
    /// </summary>
    public class NahimicAudioPlayer : IDisposable
    {
        private WasapiOut _output;
        private MediaFoundationReader _reader;

        public long Position
        {
            get { return _reader == null ? 0 : _reader.Position; }
        }

        /// <summary>
        /// Never 0, so a caller may divide by it before any clip is loaded.
        /// </summary>
        public long Size
        {
            get { return (_reader == null || _reader.Length <= 0) ? 1 : _reader.Length; }
        }

        public void Load(string path, string applicationName)
        {
            Unload();
            _reader = new MediaFoundationReader(path);
            _output = new WasapiOut();
            _output.PlaybackStopped += Output_PlaybackStopped;
            _output.Init(_reader);
        }

        public void Play()
        {
            if (_output != null)
                _output.Play();
        }

        public void Pause()
        {
            if (_output != null)
                _output.Pause();
        }

        public void Stop()
        {
            if (_output != null)
                _output.Stop();
            Rewind();
        }

        private void Output_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            Rewind();
        }

        private void Rewind()
        {
            if (_reader != null)
                _reader.Position = 0;
        }

        private void Unload()
        {
            if (_output != null)
            {
                _output.PlaybackStopped -= Output_PlaybackStopped;
                _output.Dispose();
                _output = null;
            }
            if (_reader != null)
            {
                _reader.Dispose();
                _reader = null;
            }
        }

        public void Dispose()
        {
            Unload();
        }
    }
}
