using System;
using System.IO;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using NLayer;

namespace CDBurnerXP.IO
{
    /// <summary>
    /// Converts WAV and MP3 files to the 16-bit stereo PCM WAV that an audio CD takes.
    /// </summary>
    internal static class AudioConverter
    {
        /// <summary>
        /// Writes the file as a 16-bit, 2-channel PCM WAV at sampleRate into the settings' folder,
        /// less startCut seconds at its start and endCut seconds at its end, and returns its path.
        /// </summary>
        public static string ToWav(string file, int sampleRate, float startCut, float endCut)
        {
            // A unique name, so that two sources of the same name don't overwrite each other.
            string wavFile = Path.Combine(ApplicationSettings.ConvertedAudioFolder, Path.GetFileNameWithoutExtension(file) + "-" + Guid.NewGuid().ToString("N") + ".wav");
            ISampleProvider source;
            TimeSpan length;
            IDisposable reader;
            if (Path.GetExtension(file).Equals(".mp3", StringComparison.OrdinalIgnoreCase))
            {
                Mp3SampleProvider mp3 = new Mp3SampleProvider(file);
                source = mp3;
                length = mp3.Duration;
                reader = mp3;
            }
            else
            {
                WaveFileReader wav = new WaveFileReader(file);
                source = wav.ToSampleProvider();
                length = wav.TotalTime;
                reader = wav;
            }
            using (reader)
            {
                OffsetSampleProvider cut = new OffsetSampleProvider(source);
                cut.SkipOver = TimeSpan.FromSeconds(startCut);
                if (endCut > 0)
                {
                    cut.Take = length - TimeSpan.FromSeconds(startCut + endCut);
                }
                ISampleProvider converted = cut;
                if (converted.WaveFormat.Channels == 1)
                {
                    converted = new MonoToStereoSampleProvider(converted);
                }
                if (converted.WaveFormat.SampleRate != sampleRate)
                {
                    converted = new WdlResamplingSampleProvider(converted, sampleRate);
                }
                WaveFileWriter.CreateWaveFile16(wavFile, converted);
            }
            return wavFile;
        }

        /// <summary>
        /// An MP3 file decoded by NLayer, as NAudio's float samples.
        /// </summary>
        private class Mp3SampleProvider : ISampleProvider, IDisposable
        {
            private MpegFile m_MpegFile;
            private WaveFormat m_WaveFormat;

            public Mp3SampleProvider(string file)
            {
                m_MpegFile = new MpegFile(file);
                m_WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(m_MpegFile.SampleRate, m_MpegFile.Channels);
            }

            public WaveFormat WaveFormat
            {
                get { return m_WaveFormat; }
            }

            public TimeSpan Duration
            {
                get { return m_MpegFile.Duration; }
            }

            public int Read(Span<float> buffer)
            {
                return m_MpegFile.ReadSamples(buffer);
            }

            public void Dispose()
            {
                m_MpegFile.Dispose();
            }
        }
    }
}
