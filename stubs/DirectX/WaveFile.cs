// Stand-in for Managed DirectX, which is Windows-only and served by no registry: the length of a
// RIFF WAVE file, read from its header, for the stand-in buffers below.
using System;
using System.IO;
using System.Text;

namespace Microsoft.DirectX
{
    internal static class WaveFile
    {
        /// <summary>
        /// Throws for a missing file and for one that is not a RIFF WAVE file with a fmt and a data
        /// chunk.
        /// </summary>
        public static TimeSpan ReadDuration(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
                throw new FormatException(fileName + " is not a RIFF WAVE file.");
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= data.Length; )
            {
                string id = Encoding.ASCII.GetString(data, pos, 4);
                int size = BitConverter.ToInt32(data, pos + 4);
                if (id == "fmt " && size >= 16)
                    byteRate = BitConverter.ToInt32(data, pos + 16);
                else if (id == "data" && byteRate > 0)
                    return TimeSpan.FromSeconds((double)size / byteRate);
                // Chunks are padded to an even length.
                pos += 8 + size + (size & 1);
            }
            throw new FormatException(fileName + " has no fmt chunk before its data chunk.");
        }
    }
}
