/*
 * Runs the console commands that act on one drive of the shared engine: listing drives, ejecting,
 * closing the tray and waiting for a disc. It also has private helpers for adding audio files,
 * choosing a write speed and copying folder trees onto a data disc, plus progress callbacks that
 * print percentages. Eject, Load and WaitForDisc first pass their index through CheckDeviceValid.
 * On a bad index it prints a message, sets the exit code to -1 and the command returns without
 * touching the drive. Errors from single files or folders are printed as warnings and the work
 * goes on.
 */
using System;
using System.Linq;
using System.IO;
using System.Threading;
using CDBurnerXP.Burning;
using System.Runtime.InteropServices;
using MisaFen.StarBurnX;
using CDBurnerXP.CommandLine;

namespace CDBurnerXP
{
    internal static partial class Commands
    {
        public static void ListDrives()
        {
            // The printed indices are positions in Drives, the same numbers that "-device"
            // accepts.
            for (short deviceIndex = 0; deviceIndex < BurningEngine.StarBurnEngine.Drives.Count; deviceIndex++)
            {
                Drive device = BurningEngine.StarBurnEngine.Drives[deviceIndex];
                // "{0:0}" prints the index as a plain integer, so a drive at index 1 with letter E
                // shows as "1: vendor product (E:\)".
                Console.WriteLine("{0:0}: {1} {2} ({3}:\\)", deviceIndex, device.DriveInfo.Vendor, device.DriveInfo.Product, device.DriveInfo.Letter);
            }
        }

        /// <summary>
        /// Holds -1 until CheckDeviceValid accepts an index, then the last index it accepted.
        /// </summary>
        private static short m_Device = -1;

        /// <summary>
        /// Besides checking the range, stores the index in m_Device for later use by the class.
        /// </summary>
        private static bool CheckDeviceValid(short deviceIndex)
        {
            // Valid indices run from 0 to Count - 1, so with two drives index 2 is rejected, and
            // with no drives every index is.
            if (deviceIndex < 0 || deviceIndex >= BurningEngine.StarBurnEngine.Drives.Count)
            {
                Console.WriteLine("Drive index '{0}' is invalid.", deviceIndex);
                // Program.Main returns Environment.ExitCode, so the rejection reaches the caller
                // as -1 without an exception.
                Environment.ExitCode = -1;
                return false;
            }
            m_Device = deviceIndex;
            return true;
        }

        public static void Eject(short deviceIndex)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[deviceIndex];
            Console.WriteLine("Ejecting disc...");
            // COM errors from the drive are not caught here; Main prints them and returns their
            // error code.
            device.Eject();
        }

        public static void Load(short deviceIndex)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[deviceIndex];
            Console.WriteLine("Closing tray...");
            device.Load();
        }

        private static void AddAudioFile(AudioBurner audioBurner, string file)
        {
            try
            {
                // Audio that the burner rejects with a COM error is converted to a 44100 Hz WAV
                // and added again.
                if (IO.Playlists.IsAudioFile(file))
                {
                    try
                    {
                        audioBurner.AddFile(file);
                    }
                    catch (COMException)
                    {
                        audioBurner.AddFile(IO.AudioConverter.ToWav(file, 44100, 0f, 0f));
                    }
                    Console.WriteLine("Added: " + file);
                }
                else
                {
                    Console.WriteLine("Skipped: " + file);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the WAV conversion, prints only its
                // message, so one bad file does not stop the rest.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Matches "-speed" against the text of each supported ratio, so "40" picks 40x. 0 is
        /// returned when nothing matches or no speed was given.
        /// </summary>
        private static int GetSpeed(Drive device, CommandLineOptions options)
        {
            if (options.Arguments.ContainsKey("-speed"))
            {
                foreach (DriveSpeed speed in device.DriveInfo.SupportedWriteSpeeds)
                {
                    // The comparison is exact string equality on the given text, so "40x" or " 40"
                    // matches nothing and the speed falls back to 0.
                    if (options.Arguments["-speed"] == speed.SpeedRatio.ToString())
                    {
                        return speed.Speed;
                    }
                }
            }

            return 0;
        }

        private static void AddFolderToFolder(GenericDataBurner dataBurner, string folderOnDisc, string path)
        {
            // NewFolder runs before the try, so the disc folder is requested even when listing the
            // local folder then fails.
            IDataFolder dataFolder = dataBurner.NewFolder(folderOnDisc);
            try
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    try
                    {
                        // Opening the file first proves it is readable; unreadable files are
                        // skipped with a warning instead of failing the burn later.
                        using (File.OpenRead(file))
                        {
                            // Each file keeps its own name inside dataFolder, and the read handle
                            // is released once the add returns.
                            dataBurner.AddFileToFolder(dataFolder, file, Path.GetFileName(file));
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Warning: Skipping {0} because file cannot be accessed ({1}).", file, ex.Message);
                    }
                }

                foreach (string subPath in Directory.GetDirectories(path))
                {
                    // Disc paths use a backslash, so "data" plus subfolder "img" becomes
                    // "data\img".
                    AddFolderToFolder(dataBurner, folderOnDisc + "\\" + Path.GetFileName(subPath), subPath);
                }
            }
            catch (Exception ex)
            {
                // Recursive calls catch their own errors, so this is reached only when listing
                // this level fails; files already added from it stay on the disc.
                Console.WriteLine("Warning: Skipping {0} because folder cannot be accessed ({1}).", path, ex.Message);
            }
        }

        public static void WaitForDisc(short deviceIndex)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[deviceIndex];
            // Polls every half second with no timeout; it returns only once the drive reports
            // ready.
            while (device.State != STARBURN_DRIVE_STATE.SDS_READY)
            {
                Thread.Sleep(500);
                // The refresh is what lets State change between polls.
                device.DiscInfo.Refresh();
            }
        }

        /// <summary>
        /// Progress callbacks print only the percentage and ignore TimeRemaining; the verify
        /// callback adds "Verifying:" to tell that pass apart.
        /// </summary>
        private static void OnEraseProgress(int Percent, int TimeRemaining)
        {
            Console.WriteLine("{0}%", Percent);
        }

        private static void OnAudioProgress(int Percent, int TimeRemaining)
        {
            Console.WriteLine("{0}%", Percent);
        }

        private static void OnImageProgress(int Percent, int TimeRemaining)
        {
            Console.WriteLine("{0}%", Percent);
        }

        private static void OnDataProgress(int Percent, int TimeRemaining)
        {
            Console.WriteLine("{0}%", Percent);
        }

        private static void OnDataVerify(int Percent, int TimeRemaining)
        {
            Console.WriteLine("Verifying: {0}%", Percent);
        }

        private static void OnVideoProgress(int Percent, int TimeRemaining)
        {
            Console.WriteLine("{0}%", Percent);
        }
    }
}
