// Stand-in for Managed DirectX's Microsoft.DirectX.AudioVideoPlayback, which is Windows-only and
// served by no registry. There is no sound device: an Audio reads its WAVE file and keeps its
// state honestly (Playing from Play to Stop or Pause, the position from the time since Play) but
// makes no sound.
using System;

namespace Microsoft.DirectX.AudioVideoPlayback
{
    public class Audio : IDisposable
    {
        private readonly double mDuration;
        private double mPosition;
        private DateTime mStarted;
        private bool mPlaying;

        public Audio(string fileName, bool autoRun)
        {
            mDuration = WaveFile.ReadDuration(fileName).TotalSeconds;
            if (autoRun) Play();
        }

        public void Play()
        {
            if (mPlaying) return;
            mStarted = DateTime.Now;
            mPlaying = true;
        }

        public void Pause()
        {
            mPosition = CurrentPosition;
            mPlaying = false;
        }

        public void Stop()
        {
            mPosition = 0;
            mPlaying = false;
        }

        /// <summary>
        /// Seconds from the start of the clip, never past its end.
        /// </summary>
        public double CurrentPosition
        {
            get
            {
                if (!mPlaying) return mPosition;
                return Math.Min(mDuration, mPosition + (DateTime.Now - mStarted).TotalSeconds);
            }
        }

        public double Duration
        {
            get { return mDuration; }
        }

        public bool Playing
        {
            get { return mPlaying; }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
