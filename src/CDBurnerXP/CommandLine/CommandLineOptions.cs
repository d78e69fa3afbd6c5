/*
 * Turns the process arguments into a command, flags, key/value arguments, a device index and a
 * list of file or folder arguments. The first argument selects the command. Each later argument
 * without a colon becomes a flag, and each one with a colon is split at its first colon into key
 * and value. Keys "-device", "-file" and "-folder", with or without a bracketed suffix, get their
 * own handling. Other keys go into Arguments and may appear only once. The device lookup reads the
 * drive list of BurningEngine.StarBurnEngine while parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CDBurnerXP.Burning;

namespace CDBurnerXP.CommandLine
{
    class CommandLineOptions
    {
        /// <summary>
        /// Holds the -file and -folder arguments in command-line order. Its helpers ask the file
        /// system on every call through IsFile.
        /// </summary>
        public class FileAndFolderList : List<FileFolderArgument>
        {
            public bool HasAtLeastOneFile()
            {
                foreach (var file in this)
                {
                    if (file.IsFile) return true;
                }
                return false;
            }

            /// <summary>
            /// When no entry is an existing file, this returns a default value whose SourcePath and
            /// TargetPath are null, not an exception.
            /// </summary>
            public FileFolderArgument GetFirstFile()
            {
                foreach (var file in this)
                {
                    if (file.IsFile) return file;
                }
                return new FileFolderArgument();
            }
        }
        /// <summary>
        /// Stays at its default, ListDrives (0), when the first argument names no command.
        /// </summary>
        private Command m_Command;
        private List<string> m_Flags = new List<string>();
        private FileAndFolderList m_FilesAndFolders = new FileAndFolderList();
        private Dictionary<string, string> m_Arguments = new Dictionary<string, string>();
        /// <summary>
        /// Stays 0, the first drive, unless -device is given.
        /// </summary>
        private short m_DeviceIndex = 0;


        public Dictionary<string, string> Arguments
        {
            get
            {
                return m_Arguments;
            }
        }

        public FileAndFolderList FilesAndFolders
        {
            get { return m_FilesAndFolders; }
        }

        public Command Command
        {
            get { return m_Command; }
            set { m_Command = value; }
        }

        public short DeviceIndex
        {
            get { return m_DeviceIndex; }
        }

        public List<string> Flags
        {
            get { return m_Flags; }
        }

        public CommandLineOptions(string[] args)
        {
            // An empty array throws ArgumentNullException, which Main reports as "no arguments"
            // rather than as an invalid argument.
            if (args.Length == 0)
            {
                throw new ArgumentNullException("args");
            }

            // Every dash is removed, not only leading ones, and case is ignored, so "-BurnData",
            // "--burndata" and "burn-data" all match BurnData.
            string commandString = args[0].Replace("-", "").ToLower();
            foreach (Command cmd in Enum.GetValues(typeof(Command)))
            {
                if (cmd.ToString().ToLower() == commandString)
                {
                    m_Command = cmd;
                    break;
                }
            }

            // With only a command given, every other member keeps its default.
            if (args.Length < 2)
            {
                return;
            }

            for (int cmdIndex = 1; cmdIndex < args.Length; cmdIndex++)
            {
                // For example "-sptd" becomes a flag; flags keep their dashes and case.
                if (args[cmdIndex].Contains(":") == false)
                {
                    m_Flags.Add(args[cmdIndex]);
                    continue;
                }

                // The split is at the first colon, so the value may hold more colons:
                // "-folder[dir]:C:\data" gives key "-folder[dir]" and value "C:\data".
                string key = args[cmdIndex].Substring(0, args[cmdIndex].IndexOf(':'));
                string keyWithoutIndex = key;
                // The bracket part is stripped only for the switch below. The default branch
                // stores the full key, so "-x[1]" and "-x[2]" are different keys.
                if (keyWithoutIndex.Contains("["))
                {
                    keyWithoutIndex = key.Substring(0, key.IndexOf('['));
                }
                // The value is everything after the first colon and is empty for an argument such
                // as "-name:".
                string value = args[cmdIndex].Substring(key.Length + 1, args[cmdIndex].Length - key.Length - 1);
                // Matching is case-sensitive, so "-Device" lands in Arguments instead.
                switch (keyWithoutIndex)
                {
                    case "-device":
                        string deviceLetter = value.ToUpper();
                        bool foundByLetter = false;
                        // The value is uppercased before it is compared with each drive's Letter.
                        // The loop does not stop at a match, so the last matching drive is kept.
                        for (short deviceIndex = 0; deviceIndex < BurningEngine.StarBurnEngine.Drives.Count; deviceIndex++)
                        {
                            if (BurningEngine.StarBurnEngine.Drives[deviceIndex].DriveInfo.Letter == deviceLetter)
                            {
                                m_DeviceIndex = deviceIndex;
                                foundByLetter = true;
                            }
                        }
                        if (foundByLetter)
                        {
                            break;
                        }
                        try
                        {
                            // Non-numeric text and numbers out of range are reported as an
                            // invalid "device". The number itself is not range-checked here.
                            m_DeviceIndex = Convert.ToInt16(value);
                        }
                        catch (OverflowException ex)
                        {
                            throw new ArgumentException(ex.Message, "device");
                        }
                        catch (FormatException ex)
                        {
                            throw new ArgumentException(ex.Message, "device");
                        }
                        break;
                    case "-file":
                    case "-folder":
                        string target = "";
                        // The target is the text between the first '[' and the trailing ']':
                        // "-file[docs]:a.txt" trims to "-file[docs", '[' is at 5, and the target
                        // is "docs". Without brackets the target stays empty.
                        if (key.Contains("["))
                        {
                            target = key.TrimEnd(new char[] { ']' });
                            int pos = key.IndexOf('[');
                            target = target.Substring(pos + 1, target.Length - pos - 1);
                        }
                        m_FilesAndFolders.Add(new FileFolderArgument(value, target));
                        break;
                    default:
                        // A repeated key is reported by Main as an invalid argument.
                        if (m_Arguments.ContainsKey(key))
                        {
                            throw new ArgumentException("The argument is given more than once.", key);
                        }
                        // The dictionary uses the default case-sensitive comparer, so "-Speed" and
                        // "-speed" count as two keys.
                        m_Arguments.Add(key, value);
                        break;
                }
            }
        }
    }
}
