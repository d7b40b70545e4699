// Stand-in for Managed DirectX's Microsoft.DirectX.DirectSound, which is Windows-only and served by
// no registry. There is no sound device: a buffer reads its WAVE file and keeps its state honestly,
// playing from Play until Stop or the end of the clip, but makes no sound.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Priority
    }

    public enum BufferPlayFlags
    {
        Default
    }

    public class Device : IDisposable
    {
        /// <summary>
        /// With no device to share there is nothing to set.
        /// </summary>
        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }

        /// <summary>
        /// With no device there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class BufferDescription
    {
        public bool StaticBuffer;
    }

    public struct BufferStatus
    {
        public bool Playing;
    }

    public class SecondaryBuffer : IDisposable
    {
        private readonly TimeSpan mDuration;
        private DateTime mStarted;
        private bool mPlaying;

        public SecondaryBuffer(string fileName, BufferDescription desc, Device device)
        {
            mDuration = WaveFile.ReadDuration(fileName);
        }

        /// <summary>
        /// Default flags play the clip once, from its start.
        /// </summary>
        public void Play(int priority, BufferPlayFlags flags)
        {
            mStarted = DateTime.Now;
            mPlaying = true;
        }

        public void Stop()
        {
            mPlaying = false;
        }

        public BufferStatus Status
        {
            get
            {
                BufferStatus status;
                status.Playing = mPlaying && DateTime.Now - mStarted < mDuration;
                return status;
            }
        }

        public void Dispose()
        {
            mPlaying = false;
        }
    }
}
