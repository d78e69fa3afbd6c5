using System;
using System.IO;
using System.Xml.Linq;

namespace CDBurnerXP
{
    /// <summary>
    /// The program's settings, read from settings.xml beside the program.
    /// </summary>
    internal static class ApplicationSettings
    {
        private static string m_ConvertedAudioFolder = "";

        /// <summary>
        /// Where converted audio is written: the system's temp folder when the setting is empty.
        /// </summary>
        public static string ConvertedAudioFolder
        {
            get { return m_ConvertedAudioFolder.Length > 0 ? m_ConvertedAudioFolder : Path.GetTempPath(); }
        }

        public static void Load()
        {
            XDocument settings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "settings.xml"));
            m_ConvertedAudioFolder = ((string)settings.Root.Element("ConvertedAudioFolder") ?? "").Trim();
        }
    }
}
