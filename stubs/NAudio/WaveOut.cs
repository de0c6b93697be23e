// Stand-in for NAudio's WaveOut, the winmm sound device of Windows, which is not here:
// it consumes its provider in real time on a background thread and drops the samples.
using System;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut : IWavePlayer
    {
        private readonly SynchronizationContext syncContext = SynchronizationContext.Current;
        private readonly object stateLock = new object();
        private IWaveProvider waveProvider;
        private Thread playThread;
        private volatile PlaybackState playbackState = PlaybackState.Stopped;
        private volatile bool disposed;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public PlaybackState PlaybackState
        {
            get { return playbackState; }
        }

        /// <summary>
        /// The volume is stored but never applied, unlike NAudio, where setting it changes the
        /// output device's volume.
        /// </summary>
        public float Volume { get; set; }

        public WaveFormat OutputWaveFormat
        {
            get { return waveProvider.WaveFormat; }
        }

        public void Init(IWaveProvider waveProvider)
        {
            // This only keeps the provider, unlike NAudio, which opens the sound device here and
            // can throw if it fails.
            this.waveProvider = waveProvider;
        }

        public void Play()
        {
            lock (stateLock)
            {
                PlaybackState before = playbackState;
                playbackState = PlaybackState.Playing;
                if (before != PlaybackState.Stopped) { return; }
            }
            playThread = new Thread(PlaybackThread);
            playThread.IsBackground = true;
            playThread.Start();
        }

        public void Pause()
        {
            lock (stateLock)
            {
                if (playbackState == PlaybackState.Playing) { playbackState = PlaybackState.Paused; }
            }
        }

        public void Stop()
        {
            if (!EnterStopped()) { return; }
            if (playThread != Thread.CurrentThread) { playThread.Join(); }
            RaisePlaybackStopped();
        }

        public void Dispose()
        {
            disposed = true;
            Stop();
        }

        // About 100 ms of audio a read, at the pace of the format's byte rate.
        private void PlaybackThread()
        {
            WaveFormat format = waveProvider.WaveFormat;
            int blockAlign = Math.Max(format.BlockAlign, 1);
            byte[] buffer = new byte[Math.Max(format.AverageBytesPerSecond / 10 / blockAlign, 1) * blockAlign];
            while (playbackState != PlaybackState.Stopped)
            {
                if (playbackState == PlaybackState.Playing && waveProvider.Read(buffer, 0, buffer.Length) == 0)
                {
                    if (EnterStopped()) { RaisePlaybackStopped(); }
                    return;
                }
                Thread.Sleep(100);
            }
        }

        private bool EnterStopped()
        {
            lock (stateLock)
            {
                if (playbackState == PlaybackState.Stopped) { return false; }
                playbackState = PlaybackState.Stopped;
                return true;
            }
        }

        // Posted to the thread that created the WaveOut; dropped when it was disposed by then.
        private void RaisePlaybackStopped()
        {
            SendOrPostCallback raise = delegate
            {
                EventHandler<StoppedEventArgs> handler = PlaybackStopped;
                if (!disposed && handler != null) { handler(this, new StoppedEventArgs()); }
            };
            if (syncContext == null) { raise(null); }
            else { syncContext.Post(raise, null); }
        }
    }
}
