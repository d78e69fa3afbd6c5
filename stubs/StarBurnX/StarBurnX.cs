// Stand-in for the StarBurnX component and its drives (see README): no COM and no optical drive
// here, so each drive is a folder under STARBURNX_DRIVES and its disc is the subfolder "disc".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MisaFen.StarBurnX
{
    public enum STARBURN_TRANSPORT
    {
        STRA_SPTI = 0,
        STRA_SPTD = 1,
    }

    public enum STARBURN_DRIVE_STATE
    {
        SDS_READY = 0,
        SDS_TRAY_OPEN = 1,
        SDS_NO_DISC = 2,
    }

    /// <summary>
    /// The engine. Its drives are read from STARBURNX_DRIVES on first use.
    /// </summary>
    public class StarBurnX
    {
        private Drives m_Drives = null;
        private STARBURN_TRANSPORT m_Transport = STARBURN_TRANSPORT.STRA_SPTI;

        public Drives Drives
        {
            get
            {
                if (m_Drives == null)
                {
                    m_Drives = new Drives(Environment.GetEnvironmentVariable("STARBURNX_DRIVES"));
                }
                return m_Drives;
            }
        }

        /// <summary>
        /// The folders are reached one way only, so the transport is kept but changes nothing.
        /// </summary>
        public STARBURN_TRANSPORT Transport
        {
            get { return m_Transport; }
            set { m_Transport = value; }
        }

        /// <summary>
        /// Installed and active when STARBURNX_SPTD holds a version number from 0 to 255.
        /// </summary>
        public bool CheckSPTDDriver(out byte version, out byte isActive)
        {
            bool installed = byte.TryParse(Environment.GetEnvironmentVariable("STARBURNX_SPTD"), out version);
            isActive = (byte)(installed ? 1 : 0);
            return installed;
        }
    }

    public class Drives : IDrives
    {
        private List<Drive> m_Drives = new List<Drive>();

        internal Drives(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return;
            }
            string[] driveFolders = Directory.GetDirectories(folder);
            Array.Sort(driveFolders, StringComparer.Ordinal);
            foreach (string driveFolder in driveFolders)
            {
                m_Drives.Add(new Drive(driveFolder));
            }
        }

        public int Count
        {
            get { return m_Drives.Count; }
        }

        public Drive this[int index]
        {
            get { return m_Drives[index]; }
        }

        /// <summary>
        /// Enumerating throws in this stub, unlike StarBurnX's drive collection; only Count and the
        /// indexer work.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }
    }

    public class Drive : IDrive
    {
        private string m_Folder;
        private DriveInfo m_DriveInfo;
        private DiscInfo m_DiscInfo;
        private STARBURN_DRIVE_STATE m_State;

        internal Drive(string folder)
        {
            m_Folder = folder;
            m_DriveInfo = new DriveInfo(Path.GetFileName(folder).ToUpperInvariant());
            m_DiscInfo = new DiscInfo(this);
            ReadState();
        }

        public DriveInfo DriveInfo
        {
            get { return m_DriveInfo; }
        }

        public DiscInfo DiscInfo
        {
            get { return m_DiscInfo; }
        }

        /// <summary>
        /// As read when the drive was made or at the last DiscInfo.Refresh().
        /// </summary>
        public STARBURN_DRIVE_STATE State
        {
            get { return m_State; }
        }

        internal string DiscFolder
        {
            get { return Path.Combine(m_Folder, "disc"); }
        }

        private string TrayFile
        {
            get { return Path.Combine(m_Folder, "tray-open"); }
        }

        internal void ReadState()
        {
            if (File.Exists(TrayFile))
            {
                m_State = STARBURN_DRIVE_STATE.SDS_TRAY_OPEN;
            }
            else if (Directory.Exists(DiscFolder))
            {
                m_State = STARBURN_DRIVE_STATE.SDS_READY;
            }
            else
            {
                m_State = STARBURN_DRIVE_STATE.SDS_NO_DISC;
            }
        }

        public void Eject()
        {
            File.Create(TrayFile).Dispose();
        }

        public void Load()
        {
            File.Delete(TrayFile);
        }

        public void LockTray()
        {
            throw new NotSupportedException();
        }

        public void UnlockTray()
        {
            throw new NotSupportedException();
        }

        public void Refresh()
        {
            throw new NotSupportedException();
        }
    }

    public class DriveInfo : IDriveInfo
    {
        private string m_Letter;
        private DriveSpeeds m_SupportedWriteSpeeds = new DriveSpeeds();

        internal DriveInfo(string letter)
        {
            m_Letter = letter;
        }

        /// <summary>
        /// Vendor and Product are fixed in this stub, whereas StarBurnX reports those of the actual
        /// drive.
        /// </summary>
        public string Vendor
        {
            get { return "StandIn"; }
        }

        public string Product
        {
            get { return "FolderDrive"; }
        }

        public string Letter
        {
            get { return m_Letter; }
        }

        /// <summary>
        /// Every drive offers the same six speeds in this stub, whereas StarBurnX gets the list
        /// from the drive.
        /// </summary>
        public DriveSpeeds SupportedWriteSpeeds
        {
            get { return m_SupportedWriteSpeeds; }
        }

        public void Refresh()
        {
            throw new NotSupportedException();
        }
    }

    public class DriveSpeeds : IDriveSpeeds
    {
        internal static readonly float[] Ratios = { 4, 8, 16, 24, 40, 48 };
        /// <summary>
        /// KB/s of one times speed.
        /// </summary>
        internal const int SingleSpeed = 176;

        public IEnumerator GetEnumerator()
        {
            foreach (float ratio in Ratios)
            {
                yield return new DriveSpeed(ratio);
            }
        }
    }

    public class DriveSpeed
    {
        private float m_SpeedRatio;

        internal DriveSpeed(float speedRatio)
        {
            m_SpeedRatio = speedRatio;
        }

        public float SpeedRatio
        {
            get { return m_SpeedRatio; }
        }

        /// <summary>
        /// KB/s.
        /// </summary>
        public int Speed
        {
            get { return (int)(m_SpeedRatio * DriveSpeeds.SingleSpeed); }
        }
    }

    public class DiscInfo : IDiscInfo
    {
        private Drive m_Drive;

        internal DiscInfo(Drive drive)
        {
            m_Drive = drive;
        }

        /// <summary>
        /// Reads the drive's state from its folder again.
        /// </summary>
        public void Refresh()
        {
            m_Drive.ReadState();
        }
    }
}
