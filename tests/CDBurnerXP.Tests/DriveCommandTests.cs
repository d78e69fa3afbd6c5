/*
 * Runs the command-line program end to end and checks its exit code and standard output. Each test
 * makes a ProgramRun, a temporary drives folder where drive E holds a disc folder and drive F
 * holds none. The program then runs in its own dotnet process. Drive state shows as files there,
 * so a tray-open file marks an opened tray. The last two tests call CommandLineOptions and the
 * private Commands.GetSpeed directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CDBurnerXP.CommandLine;
using MisaFen.StarBurnX;
using Xunit;

namespace CDBurnerXP.Tests
{
    public class DriveCommandTests
    {
        [Fact]
        public void ListDrivesPrintsALineADrive()
        {
            using (ProgramRun run = new ProgramRun())
            {
                (int exitCode, string output) = run.Run("ListDrives");

                Assert.Equal(0, exitCode);
                // TrimEnd drops the trailing newline so the split gives exactly two lines; E is
                // index 0 and F index 1, which the -device:1 eject below relies on.
                Assert.Equal(new[] { "0: StandIn FolderDrive (E:\\)", "1: StandIn FolderDrive (F:\\)" }, output.TrimEnd().Split(Environment.NewLine));
            }
        }

        [Fact]
        public void EjectOpensTheTrayByLetterOrIndexAndLoadClosesIt()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal(0, run.Run("Eject", "-device:e").ExitCode);
                // Index 1 reaches drive F, as the tray-open file under drives/F shows; the letter
                // is matched in either case, since -device:e and -device:E both reach E.
                Assert.Equal(0, run.Run("Eject", "-device:1").ExitCode);
                Assert.True(File.Exists(Path.Combine(run.DriveE, "tray-open")));
                Assert.True(File.Exists(Path.Combine(run.Root, "drives", "F", "tray-open")));

                // Load prints only this message and removes the tray-open file.
                Assert.Equal("Closing tray...", run.Run("Load", "-device:E").Output.Trim());
                Assert.False(File.Exists(Path.Combine(run.DriveE, "tray-open")));
            }
        }

        [Fact]
        public void WaitForDiscReturnsOnceTheDriveIsReady()
        {
            using (ProgramRun run = new ProgramRun())
            {
                Assert.Equal(0, run.Run("WaitForDisc", "-device:E").ExitCode);

                run.Run("Eject", "-device:E");
                using (Process waiting = run.Start("WaitForDisc", "-device:E"))
                {
                    // With the tray open the process must still be running after 1.5 seconds, and
                    // loading must let it exit within 5.
                    Assert.False(waiting.WaitForExit(1500));
                    run.Run("Load", "-device:E");
                    Assert.True(waiting.WaitForExit(5000));
                    Assert.Equal(0, waiting.ExitCode);
                }
            }
        }

        /// <summary>
        /// Each argument error exits with 255 and prints only its message; a repeated -speed is
        /// rejected rather than overriding.
        /// </summary>
        [Theory]
        [InlineData("No command line arguments given.")]
        [InlineData("Drive index '99' is invalid.", "Eject", "-device:99")]
        [InlineData("The following command line argument is invalid: device", "Eject", "-device:Z")]
        [InlineData("The following command line argument is invalid: device", "Eject", "-device:99999")]
        [InlineData("The following command line argument is invalid: -speed", "BurnData", "-speed:4", "-speed:8")]
        public void ArgumentErrorsAreReported(string message, params string[] args)
        {
            using (ProgramRun run = new ProgramRun())
            {
                (int exitCode, string output) = run.Run(args);

                Assert.Equal(255, exitCode);
                Assert.Equal(message, output.Trim());
            }
        }

        [Fact]
        public void SptdRunsOnlyWithTheDriver()
        {
            using (ProgramRun run = new ProgramRun())
            {
                (int exitCode, string output) = run.Run("Eject", "-device:E", "-sptd");
                Assert.Equal("SPTD driver is not installed.", output.Trim());
                Assert.Equal(255, exitCode);
                Assert.False(File.Exists(Path.Combine(run.DriveE, "tray-open")));

                // Sptd passes STARBURNX_SPTD to later runs; without it -sptd fails and the tray
                // stays closed.
                run.Sptd = "1";
                Assert.Equal(0, run.Run("Eject", "-device:E", "-sptd").ExitCode);
                Assert.True(File.Exists(Path.Combine(run.DriveE, "tray-open")));
            }
        }

        [Fact]
        public void TargetsComeFromBracketsAndValuesKeepTheirColons()
        {
            // Brackets after -file give the target and only the first colon splits name from
            // value, so C:\a:b.txt survives; values are trimmed, a missing target is empty, and a
            // colonless switch goes to Flags.
            CommandLineOptions options = new CommandLineOptions(new[] { "burndata", "-file[docs\\old]:C:\\a:b.txt", "-folder: C:\\music ", "-label:x:y", "-sptd" });

            Assert.Equal(Command.BurnData, options.Command);
            Assert.Equal("C:\\a:b.txt", options.FilesAndFolders[0].SourcePath);
            Assert.Equal("docs\\old", options.FilesAndFolders[0].TargetPath);
            Assert.Equal("C:\\music", options.FilesAndFolders[1].SourcePath);
            Assert.Equal("", options.FilesAndFolders[1].TargetPath);
            Assert.Equal("x:y", options.Arguments["-label"]);
            Assert.Equal(new[] { "-sptd" }, options.Flags);
        }

        [Theory]
        [InlineData("40", 40)]
        [InlineData("4", 4)]
        [InlineData("5", 0)]
        public void SpeedPicksTheRatioOfItsText(string speed, int ratio)
        {
            // GetSpeed is private, so reflection reaches it; the result is ratio times 176, so
            // "40" gives 7040 and "5" gives 0.
            MethodInfo getSpeed = typeof(Commands).GetMethod("GetSpeed", BindingFlags.NonPublic | BindingFlags.Static);
            Drive drive = new Drive(Path.GetTempPath());
            CommandLineOptions options = new CommandLineOptions(new[] { "BurnData", "-speed:" + speed });

            Assert.Equal(ratio * 176, getSpeed.Invoke(null, new object[] { drive, options }));
        }
    }
}
