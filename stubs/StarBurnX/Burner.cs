// Stand-in for the StarBurnX component's burners (see README): each writes into the folder that
// stands for its drive's disc, and refuses with a COMException what a real burner would refuse.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace MisaFen.StarBurnX
{
    /// <summary>
    /// What every burner shares: the drive checks, and writing and reporting progress by bytes.
    /// </summary>
    public abstract class Burner
    {
        // One HRESULT a cause; the low bytes differ, as that is all of an exit code that a shell sees.
        internal const int E_DRIVE_NOT_READY = unchecked((int)0x8004C001);
        internal const int E_DISC_NOT_BLANK = unchecked((int)0x8004C002);
        internal const int E_NOT_CD_AUDIO = unchecked((int)0x8004C003);
        internal const int E_NO_TRACKS = unchecked((int)0x8004C004);
        internal const int E_NO_VIDEO_TS = unchecked((int)0x8004C005);
        internal const int E_NO_IMAGE = unchecked((int)0x8004C006);
        internal const int E_VERIFY_FAILED = unchecked((int)0x8004C007);
        protected const int BlockSize = 64 * 1024;

        protected Drive m_Drive;
        private int m_WriteSpeed = 0;
        private long m_Total;
        private long m_Done;
        private int m_LastPercent;
        private Action<int, int> m_Progress;

        protected Burner(Drive drive)
        {
            m_Drive = drive;
        }

        /// <summary>
        /// KB/s; 0 is the highest speed.
        /// </summary>
        public int WriteSpeed
        {
            get { return m_WriteSpeed; }
            set { m_WriteSpeed = value; }
        }

        protected void CheckDisc(bool blankRequired)
        {
            if (m_Drive.State != STARBURN_DRIVE_STATE.SDS_READY)
            {
                throw new COMException("The drive is not ready (" + m_Drive.State + ").", E_DRIVE_NOT_READY);
            }
            if (blankRequired && Directory.EnumerateFileSystemEntries(m_Drive.DiscFolder).Any())
            {
                throw new COMException("The disc in the drive is not blank.", E_DISC_NOT_BLANK);
            }
        }

        protected void BeginProgress(long total, Action<int, int> progress)
        {
            m_Total = total;
            m_Done = 0;
            m_LastPercent = -1;
            m_Progress = progress;
        }

        /// <summary>
        /// Raises progress when the percentage changes; the time left is at the write speed.
        /// </summary>
        protected void AdvanceProgress(long bytes)
        {
            m_Done += bytes;
            int percent = m_Total == 0 ? 100 : (int)(m_Done * 100 / m_Total);
            if (percent == m_LastPercent)
            {
                return;
            }
            m_LastPercent = percent;
            int speed = m_WriteSpeed > 0 ? m_WriteSpeed : (int)(DriveSpeeds.Ratios.Max() * DriveSpeeds.SingleSpeed);
            m_Progress(percent, (int)((m_Total - m_Done) / (speed * 1024L)));
        }

        protected void EndProgress()
        {
            AdvanceProgress(m_Total - m_Done);
        }

        /// <summary>
        /// Copies each source file to its target path in the disc folder.
        /// </summary>
        protected void Write(List<(string Source, string Target)> files, Action<int, int> progress)
        {
            BeginProgress(files.Sum(file => new FileInfo(file.Source).Length), progress);
            byte[] buffer = new byte[BlockSize];
            foreach ((string source, string target) in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (FileStream input = File.OpenRead(source))
                using (FileStream output = File.Create(target))
                {
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        AdvanceProgress(read);
                    }
                }
            }
            EndProgress();
        }
    }

    [ComVisible(false)]
    public delegate void IAudioBurnerEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    [ComVisible(false)]
    public delegate void IImageBurnerEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    public class AudioBurner : Burner
    {
        private List<string> m_Tracks = new List<string>();

        public AudioBurner(Drive drive) : base(drive)
        {
        }

        public event IAudioBurnerEvents_OnProgressEventHandler OnProgress;

        /// <summary>
        /// Takes only what an audio CD holds: PCM WAV of 44100 Hz, 16 bits, 2 channels.
        /// </summary>
        public void AddFile(string FileName)
        {
            NAudio.Wave.WaveFormat format;
            try
            {
                using (NAudio.Wave.WaveFileReader reader = new NAudio.Wave.WaveFileReader(FileName))
                {
                    format = reader.WaveFormat;
                }
            }
            catch (Exception ex)
            {
                throw new COMException(FileName + " is not a WAV file: " + ex.Message, E_NOT_CD_AUDIO);
            }
            if (format.Encoding != NAudio.Wave.WaveFormatEncoding.Pcm || format.SampleRate != 44100 || format.BitsPerSample != 16 || format.Channels != 2)
            {
                throw new COMException(FileName + " is not 44100 Hz 16 bit stereo PCM: " + format, E_NOT_CD_AUDIO);
            }
            m_Tracks.Add(FileName);
        }

        public void Burn()
        {
            CheckDisc(true);
            if (m_Tracks.Count == 0)
            {
                throw new COMException("No tracks to burn.", E_NO_TRACKS);
            }
            List<(string, string)> files = new List<(string, string)>();
            for (int track = 0; track < m_Tracks.Count; track++)
            {
                files.Add((m_Tracks[track], Path.Combine(m_Drive.DiscFolder, string.Format("Track{0:00}.wav", track + 1))));
            }
            Write(files, (percent, timeRemaining) => OnProgress?.Invoke(percent, timeRemaining));
        }
    }

    public class DvdVideoBurner : Burner
    {
        private string m_VideoFolder;

        public DvdVideoBurner(Drive drive) : base(drive)
        {
        }

        public event IDvdVideoBurnerEvents_OnProgressEventHandler OnProgress;

        /// <summary>
        /// The folder that holds VIDEO_TS.
        /// </summary>
        public string VideoFolder
        {
            get { return m_VideoFolder; }
            set { m_VideoFolder = value; }
        }

        public void Burn()
        {
            CheckDisc(true);
            if (m_VideoFolder == null || !Directory.Exists(Path.Combine(m_VideoFolder, "VIDEO_TS")))
            {
                throw new COMException("No VIDEO_TS folder in " + m_VideoFolder + ".", E_NO_VIDEO_TS);
            }
            List<(string, string)> files = new List<(string, string)>();
            foreach (string file in Directory.GetFiles(Path.Combine(m_VideoFolder, "VIDEO_TS"), "*", SearchOption.AllDirectories))
            {
                files.Add((file, Path.Combine(m_Drive.DiscFolder, Path.GetRelativePath(m_VideoFolder, file))));
            }
            Write(files, (percent, timeRemaining) => OnProgress?.Invoke(percent, timeRemaining));
        }
    }

    public class ImageBurner : Burner, IImageBurner
    {
        private string m_ImageFile;

        public ImageBurner(Drive drive) : base(drive)
        {
        }

        public event IImageBurnerEvents_OnProgressEventHandler OnProgress;

        public string ImageFile
        {
            get { return m_ImageFile; }
            set { m_ImageFile = value; }
        }

        /// <summary>
        /// Writes the image's bytes as one file of its name; a test write writes nothing.
        /// </summary>
        public void Burn(bool TestBurn)
        {
            CheckDisc(true);
            if (!File.Exists(m_ImageFile))
            {
                throw new COMException("The image file " + m_ImageFile + " does not exist.", E_NO_IMAGE);
            }
            if (TestBurn)
            {
                return;
            }
            List<(string, string)> files = new List<(string, string)>();
            files.Add((m_ImageFile, Path.Combine(m_Drive.DiscFolder, Path.GetFileName(m_ImageFile))));
            Write(files, (percent, timeRemaining) => OnProgress?.Invoke(percent, timeRemaining));
        }

        /// <summary>
        /// Cancel, Verify and BurnEx each throw NotSupportedException in this stub, whereas
        /// StarBurnX's image burner carries out these operations.
        /// </summary>
        public void Cancel()
        {
            throw new NotSupportedException();
        }

        public void Verify()
        {
            throw new NotSupportedException();
        }

        public void BurnEx(bool TestBurn, bool IsMDSImage, bool IsXA)
        {
            throw new NotSupportedException();
        }
    }

    public class DiscEraser : Burner, IDiscEraser
    {
        public DiscEraser(Drive drive) : base(drive)
        {
        }

        public event IDiscEraserEvents_OnProgressEventHandler OnProgress;

        /// <summary>
        /// Empties the disc folder, by bytes; a full erase does no more than a quick one.
        /// </summary>
        public void Erase(bool FullErase)
        {
            CheckDisc(false);
            DirectoryInfo disc = new DirectoryInfo(m_Drive.DiscFolder);
            FileInfo[] files = disc.GetFiles("*", SearchOption.AllDirectories);
            BeginProgress(files.Sum(file => file.Length), (percent, timeRemaining) => OnProgress?.Invoke(percent, timeRemaining));
            foreach (FileInfo file in files)
            {
                long length = file.Length;
                file.Delete();
                AdvanceProgress(length);
            }
            foreach (DirectoryInfo folder in disc.GetDirectories())
            {
                folder.Delete(true);
            }
            EndProgress();
        }

        /// <summary>
        /// Cancel, EraseLastSession and UncloseLastSession each throw NotSupportedException in this
        /// stub, whereas StarBurnX's eraser carries out these operations.
        /// </summary>
        public void Cancel()
        {
            throw new NotSupportedException();
        }

        public void EraseLastSession()
        {
            throw new NotSupportedException();
        }

        public void UncloseLastSession()
        {
            throw new NotSupportedException();
        }
    }
}
