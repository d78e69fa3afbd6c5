// Stand-in for the StarBurnX component's data burner and its file tree (see README): the tree is
// kept in memory and burnt as folders and files into the folder that stands for the disc.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MisaFen.StarBurnX
{
    [ComImport, Guid("1AD8F22B-AD13-426F-B3D5-396AEE84E8CA"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IDataFile
    {
        [DispId(52), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Remove();
    }

    [ComVisible(false)]
    public delegate void IDataBurnerEvents_OnProgressEventHandler([In] int Percent, [In] int TimeRemaining);

    [ComVisible(false)]
    public delegate void IDataBurnerEvents_OnVerifyEventHandler([In] int Percent, [In] int TimeRemaining);

    internal class DataFile : IDataFile
    {
        internal string Name;
        internal string SourcePath;

        internal DataFile(string sourcePath, string name)
        {
            SourcePath = sourcePath;
            Name = name;
        }

        public void Remove()
        {
            throw new NotSupportedException();
        }
    }

    public class DataFolder : IDataFolder
    {
        private string m_Name;
        private List<DataFolder> m_Folders = new List<DataFolder>();
        private List<DataFile> m_Files = new List<DataFile>();

        internal DataFolder(string name)
        {
            m_Name = name;
        }

        public DataFolder CreateFolder(string Name)
        {
            DataFolder folder = new DataFolder(Name);
            m_Folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// The folder or file of that name in this folder, or null.
        /// </summary>
        public IDataFile GetFileObject(string objectPath)
        {
            DataFolder folder = m_Folders.Find(entry => entry.m_Name == objectPath);
            if (folder != null)
            {
                return folder;
            }
            return m_Files.Find(entry => entry.Name == objectPath);
        }

        public IDataFile AddFileEx(string FileName, string FileNameOnMedia)
        {
            DataFile file = new DataFile(FileName, FileNameOnMedia);
            m_Files.Add(file);
            return file;
        }

        /// <summary>
        /// Makes this folder's folders below path and lists its files with their paths there.
        /// </summary>
        internal void CreateOnDisc(string path, List<(string Source, string Target)> files)
        {
            Directory.CreateDirectory(path);
            foreach (DataFile file in m_Files)
            {
                files.Add((file.SourcePath, Path.Combine(path, file.Name)));
            }
            foreach (DataFolder folder in m_Folders)
            {
                folder.CreateOnDisc(Path.Combine(path, folder.m_Name), files);
            }
        }

        /// <summary>
        /// From here on each DataFolder method throws NotSupportedException in this stub, whereas
        /// StarBurnX builds and changes its tree with them; only CreateFolder, GetFileObject and
        /// AddFileEx work here.
        /// </summary>
        public void IntRemoveFromTree(int pVal)
        {
            throw new NotSupportedException();
        }

        public void IntDetach(int pVal)
        {
            throw new NotSupportedException();
        }

        public void Remove()
        {
            throw new NotSupportedException();
        }

        public DataFolder AddDirectory(string DirName)
        {
            throw new NotSupportedException();
        }

        public IDataFile AddFile(string FileName)
        {
            throw new NotSupportedException();
        }

        public DataFolder AddDirectoryEx(string DirName, string DirNameOnMedia)
        {
            throw new NotSupportedException();
        }
    }

    public class DataBurner : Burner
    {
        private DataFolder m_RootFolder = new DataFolder("");
        private List<(string Source, string Target)> m_Written = new List<(string Source, string Target)>();

        public DataBurner(Drive drive) : base(drive)
        {
        }

        public event IDataBurnerEvents_OnProgressEventHandler OnProgress;

        public event IDataBurnerEvents_OnVerifyEventHandler OnVerify;

        public DataFolder RootFolder
        {
            get { return m_RootFolder; }
        }

        public void Burn()
        {
            CheckDisc(true);
            m_Written.Clear();
            m_RootFolder.CreateOnDisc(m_Drive.DiscFolder, m_Written);
            Write(m_Written, (percent, timeRemaining) => OnProgress?.Invoke(percent, timeRemaining));
        }

        /// <summary>
        /// Compares each file that the last burn wrote with its source.
        /// </summary>
        public void Verify()
        {
            BeginProgress(m_Written.Sum(file => new FileInfo(file.Source).Length), (percent, timeRemaining) => OnVerify?.Invoke(percent, timeRemaining));
            byte[] expected = new byte[BlockSize];
            byte[] actual = new byte[BlockSize];
            foreach ((string source, string target) in m_Written)
            {
                using (FileStream input = File.OpenRead(source))
                using (FileStream output = File.OpenRead(target))
                {
                    int read;
                    do
                    {
                        read = input.ReadAtLeast(expected, BlockSize, false);
                        if (output.ReadAtLeast(actual, BlockSize, false) != read || !expected.AsSpan(0, read).SequenceEqual(actual.AsSpan(0, read)))
                        {
                            throw new COMException(target + " differs from " + source + ".", E_VERIFY_FAILED);
                        }
                        AdvanceProgress(read);
                    }
                    while (read > 0);
                }
            }
            EndProgress();
        }
    }
}
