/*
 * Each command checks the device with CheckDeviceValid and returns at once if that fails. It then
 * takes the drive at m_Device from the StarBurn engine's drive list and fills a burner from the
 * parsed file and folder arguments. Finally it sets the write speed from GetSpeed, subscribes a
 * progress handler and starts the burn.
 */
using System;
using System.IO;
using CDBurnerXP.Burning;
using MisaFen.StarBurnX;
using CDBurnerXP.CommandLine;

namespace CDBurnerXP
{
    /// <summary>
    /// The commands that write to a disc.
    /// </summary>
    internal static partial class Commands
    {
        public static void BurnData(short deviceIndex, CommandLineOptions options)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[m_Device];
            GenericDataBurner dataBurner = new GenericDataBurner(device);
            // Arguments are handled in command-line order, so files added earlier are already in
            // place when later folders are added.
            foreach (FileFolderArgument argument in options.FilesAndFolders)
            {
                if (argument.IsFile)
                {
                    // The file keeps its source name inside the target folder. For example, source
                    // C:\a\b.txt with target path /docs is written as b.txt under /docs.
                    dataBurner.AddFileToFolder(dataBurner.NewFolder(argument.TargetPath), argument.SourcePath, Path.GetFileName(argument.SourcePath));
                }
                else if (argument.IsDir)
                {
                    AddFolderToFolder(dataBurner, argument.TargetPath, argument.SourcePath);
                }
                else
                {
                    // A missing source path only produces a warning, and the burn still goes ahead
                    // with the other arguments.
                    Console.WriteLine("Warning: Skipping {0} because file cannot be accessed ({1}).", argument.SourcePath, "no such file or folder");
                }
            }

            dataBurner.WriteSpeed = GetSpeed(device, options);
            // Handlers are attached before Burn so that progress is reported from the very start.
            dataBurner.OnProgress += OnDataProgress;
            dataBurner.OnVerify += OnDataVerify;
            dataBurner.Burn();
            // Verify runs only after Burn has returned, which checks the finished disc.
            dataBurner.Verify();
        }

        public static void BurnAudio(short deviceIndex, CommandLineOptions options)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[m_Device];
            AudioBurner audioBurner = new AudioBurner(device);
            foreach (FileFolderArgument argument in options.FilesAndFolders)
            {
                if (argument.IsDir)
                {
                    // Directory.GetFiles without a search option returns only the folder's
                    // top-level files, so subfolders are not added as tracks.
                    string[] files = Directory.GetFiles(argument.SourcePath);
                    // An ordinal sort fixes the track order by character codes. For example,
                    // "B.wav" comes before "a.wav", and "Track10.wav" comes before "Track2.wav".
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string file in files)
                    {
                        AddAudioFile(audioBurner, file);
                    }
                }
                else
                {
                    // Any argument that is not a folder is passed on as it stands, with no IsFile
                    // check.
                    AddAudioFile(audioBurner, argument.SourcePath);
                }
            }

            audioBurner.WriteSpeed = GetSpeed(device, options);
            audioBurner.OnProgress += OnAudioProgress;
            audioBurner.Burn();
        }

        public static void Erase(short deviceIndex)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            DiscEraser discEraser = new DiscEraser(BurningEngine.StarBurnEngine.Drives[m_Device]);
            discEraser.OnProgress += OnEraseProgress;
            // The command has no option for a full erase.
            discEraser.Erase(false);
        }

        public static void BurnIso(short deviceIndex, CommandLineOptions options)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            if (!options.FilesAndFolders.HasAtLeastOneFile())
            {
                Console.WriteLine("No image file given.");
                // A missing image sets the exit code to -1 and returns before any drive is
                // touched.
                Environment.ExitCode = -1;
                return;
            }

            Drive device = BurningEngine.StarBurnEngine.Drives[m_Device];
            ImageBurner imageBurner = new ImageBurner(device);
            // Only the first file argument is burned; any further arguments are ignored.
            imageBurner.ImageFile = options.FilesAndFolders.GetFirstFile().SourcePath;
            imageBurner.WriteSpeed = GetSpeed(device, options);
            imageBurner.OnProgress += OnImageProgress;
            imageBurner.Burn(false);
        }

        public static void BurnVideo(short deviceIndex, CommandLineOptions options)
        {
            if (!CheckDeviceValid(deviceIndex)) return;

            Drive device = BurningEngine.StarBurnEngine.Drives[m_Device];
            DvdVideoBurner videoBurner = new DvdVideoBurner(device);
            // The first folder holds VIDEO_TS; without one the burner refuses.
            videoBurner.VideoFolder = options.FilesAndFolders.Find(argument => argument.IsDir).SourcePath;
            videoBurner.WriteSpeed = GetSpeed(device, options);
            videoBurner.OnProgress += OnVideoProgress;
            videoBurner.Burn();
        }
    }
}
