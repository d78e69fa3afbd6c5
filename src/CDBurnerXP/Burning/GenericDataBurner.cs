using System;
using MisaFen.StarBurnX;

namespace CDBurnerXP.Burning
{
    /// <summary>
    /// Builds the folder tree of a data disc by paths and burns it.
    /// </summary>
    internal class GenericDataBurner
    {
        private DataBurner m_DataBurner;

        public GenericDataBurner(Drive device)
        {
            m_DataBurner = new DataBurner(device);
        }

        /// <summary>
        /// KB/s; 0 is the highest speed.
        /// </summary>
        public int WriteSpeed
        {
            get { return m_DataBurner.WriteSpeed; }
            set { m_DataBurner.WriteSpeed = value; }
        }

        public event IDataBurnerEvents_OnProgressEventHandler OnProgress
        {
            add { m_DataBurner.OnProgress += value; }
            remove { m_DataBurner.OnProgress -= value; }
        }

        public event IDataBurnerEvents_OnVerifyEventHandler OnVerify
        {
            add { m_DataBurner.OnVerify += value; }
            remove { m_DataBurner.OnVerify -= value; }
        }

        /// <summary>
        /// The folder at a backslash path on the disc, made where missing. Empty parts are skipped,
        /// so "" is the root and "\img" is "img".
        /// </summary>
        public IDataFolder NewFolder(string path)
        {
            IDataFolder folder = m_DataBurner.RootFolder;
            foreach (string name in path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                IDataFolder existing = folder.GetFileObject(name) as IDataFolder;
                folder = existing != null ? existing : folder.CreateFolder(name);
            }
            return folder;
        }

        public void AddFileToFolder(IDataFolder folder, string file, string name)
        {
            folder.AddFileEx(file, name);
        }

        public void Burn()
        {
            m_DataBurner.Burn();
        }

        public void Verify()
        {
            m_DataBurner.Verify();
        }
    }
}
