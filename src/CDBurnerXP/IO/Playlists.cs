using System;
using System.IO;

namespace CDBurnerXP.IO
{
    internal static class Playlists
    {
        /// <summary>
        /// True for the files that AudioConverter reads: .wav and .mp3, in either case.
        /// </summary>
        public static bool IsAudioFile(string file)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            return extension == ".wav" || extension == ".mp3";
        }
    }
}
