/*
 * Each test uses a ProgramRun to make source files, runs one or more of the program's commands
 * against drive E, and checks the exit code, the console lines and what is left in run.Disc. The
 * tests run against the folder drives of the StarBurnX stub, so a burn is a copy into the disc
 * folder, and a refused burn shows as a COMException whose HRESULT is printed and whose low byte
 * is the exit code. The expected errors, paths and progress lines follow from that stub's checks
 * and its order of steps.
 */
using System;
using System.IO;
using System.Linq;
using NAudio.Wave;
using Xunit;

namespace CDBurnerXP.Tests
{
    public class BurnCommandTests
    {
        [Fact]
        public void BurnDataWritesTheTreeAndVerifiesIt()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // Only root's folder "data" is passed as -folder, so its contents a.bin and
                // img/b.bin land at the disc's root, as the expected list below shows. The 200000
                // bytes span several 64 KB blocks, so progress is raised more than once.
                string root = run.MakeFile("data/a.bin", 200000);
                string inSubfolder = run.MakeFile("data/img/b.bin", 10);
                string first = run.MakeFile("c.txt", 5);
                string second = run.MakeFile("d.txt", 6);

                (int exitCode, string output) = run.Run("BurnData", "-device:E", "-folder:" + Path.GetDirectoryName(root),
                    "-file[docs\\old]:" + first, "-file[\\docs\\\\old\\]:" + second, "-file:" + run.Root + "/missing.txt", "-speed:16");

                // The missing file is only warned about, so the run still exits with 0. Both
                // "docs\old" and "\docs\\old\" name the same folder because NewFolder skips empty
                // parts, so d.txt joins c.txt in the one docs/old folder rather than making a
                // second one.
                Assert.Equal(0, exitCode);
                string[] lines = output.Trim().Split(Environment.NewLine);
                Assert.StartsWith("Warning: Skipping " + run.Root + "/missing.txt", lines[0]);
                Assert.Equal("100%", lines.Last(line => !line.StartsWith("Verifying")));
                Assert.Equal("Verifying: 100%", lines.Last());
                // The burn reaches 100% before the first Verifying line, so verifying starts only
                // after the whole tree is written.
                Assert.True(Array.IndexOf(lines, "100%") < Array.FindIndex(lines, line => line.StartsWith("Verifying")));
                Assert.Equal(new[] { "a.bin", "docs", "docs/old", "docs/old/c.txt", "docs/old/d.txt", "img", "img/b.bin" },
                    Directory.GetFileSystemEntries(run.Disc, "*", SearchOption.AllDirectories).Select(entry => Path.GetRelativePath(run.Disc, entry)).OrderBy(entry => entry, StringComparer.Ordinal));
                Assert.Equal(File.ReadAllBytes(root), File.ReadAllBytes(Path.Combine(run.Disc, "a.bin")));
                Assert.Equal(File.ReadAllBytes(inSubfolder), File.ReadAllBytes(Path.Combine(run.Disc, "img", "b.bin")));
            }
        }

        [Fact]
        public void BurnsAreRefusedOnAWrittenDiscUntilErasedAndWithTheTrayOpen()
        {
            using (ProgramRun run = new ProgramRun())
            {
                string image = run.MakeFile("x.iso", 300000);
                // An image is written as one file under its own name, so the disc now holds x.iso
                // and is no longer blank.
                Assert.Equal(0, run.Run("BurnIso", "-device:E", "-file:" + image).ExitCode);
                Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(Path.Combine(run.Disc, "x.iso")));

                (int exitCode, string output) = run.Run("BurnData", "-device:E", "-file:" + image);
                // CheckDisc(true) finds x.iso in the disc folder and refuses with
                // E_DISC_NOT_BLANK, 0x8004C002.
                Assert.Equal("An error (8004C002) occured while executing the command: The disc in the drive is not blank.", output.Trim());
                // A shell sees the low byte of the HRESULT.
                Assert.Equal(0x02, exitCode);

                (exitCode, output) = run.Run("Erase", "-device:E");
                Assert.Equal(0, exitCode);
                // Erase checks the disc with CheckDisc(false), so a written disc is accepted; it
                // deletes the files and then the folders, which leaves the disc folder empty.
                Assert.Equal("100%", output.Trim().Split(Environment.NewLine).Last());
                Assert.Empty(Directory.GetFileSystemEntries(run.Disc));

                // Eject leaves a tray-open file in the drive's folder. ReadState tests for that
                // file before the disc folder, so the drive counts as not ready even though its
                // disc folder still exists.
                run.Run("Eject", "-device:E");
                (exitCode, output) = run.Run("Erase", "-device:E");
                Assert.StartsWith("An error (8004C001)", output);
                Assert.Equal(0x01, exitCode);
                // The drive's state is checked before blankness, so BurnData is refused with the
                // not-ready error and not the not-blank one.
                Assert.StartsWith("An error (8004C001)", run.Run("BurnData", "-device:E", "-file:" + image).Output);
            }
        }

        [Fact]
        public void BurnIsoWithoutAnImageFileWritesNothing()
        {
            using (ProgramRun run = new ProgramRun())
            {
                (int exitCode, string output) = run.Run("BurnIso", "-device:E", "-folder:" + run.Root);

                // The missing image is reported by the program itself, with no HRESULT in the
                // message, and nothing reaches the disc folder.
                Assert.Equal(255, exitCode);
                Assert.Equal("No image file given.", output.Trim());
                Assert.Empty(Directory.GetFileSystemEntries(run.Disc));
            }
        }

        [Fact]
        public void BurnVideoCopiesVideoTs()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // run.Root has no VIDEO_TS of its own, so the first run fails with E_NO_VIDEO_TS
                // (0x05). Only the second run, pointed at "dvd", finds the VOB.
                string vob = run.MakeFile("dvd/VIDEO_TS/VTS_01_1.VOB", 100000);

                (int exitCode, string output) = run.Run("BurnVideo", "-device:E", "-folder:" + run.Root);
                Assert.Equal("An error (8004C005) occured while executing the command: No VIDEO_TS folder in " + run.Root + ".", output.Trim());
                Assert.Equal(0x05, exitCode);

                (exitCode, output) = run.Run("BurnVideo", "-device:E", "-folder:" + Path.Combine(run.Root, "dvd"));
                Assert.Equal(0, exitCode);
                Assert.Equal("100%", output.Trim().Split(Environment.NewLine).Last());
                // Files are placed by their path relative to the video folder, so the VOB lands at
                // VIDEO_TS/VTS_01_1.VOB on the disc.
                Assert.Equal(File.ReadAllBytes(vob), File.ReadAllBytes(Path.Combine(run.Disc, "VIDEO_TS", "VTS_01_1.VOB")));
            }
        }

        [Fact]
        public void BurnAudioConvertsWhatTheBurnerRefuses()
        {
            using (ProgramRun run = new ProgramRun())
            {
                // a.wav is already 44100 Hz 16-bit stereo, so it is burnt byte for byte as
                // Track01. b.wav is 33075 mono frames at 22050 Hz, which is 1.5 s; it is turned
                // into stereo and resampled, and must still last 1.5 s as Track02.
                string cdAudio = MakeWav(run, "a.wav", new WaveFormat(44100, 16, 2), 44100);
                string mono = MakeWav(run, "b.wav", new WaveFormat(22050, 16, 1), 33075);
                string mp3 = Path.Combine(AppContext.BaseDirectory, "data", "c.mp3");
                // notes.txt is skipped for its extension. bad.wav has a .wav name but only 10
                // bytes, so its line is the reader's error text, and the run still exits with 0.
                string notes = run.MakeFile("notes.txt", 10);
                string notWav = run.MakeFile("bad.wav", 10);

                (int exitCode, string output) = run.Run("BurnAudio", "-device:E", "-file:" + cdAudio, "-file:" + mono, "-file:" + mp3, "-file:" + notes, "-file:" + notWav);

                Assert.Equal(0, exitCode);
                string[] lines = output.Trim().Split(Environment.NewLine);
                Assert.Equal(new[] { "Added: " + cdAudio, "Added: " + mono, "Added: " + mp3, "Skipped: " + notes, "Not a WAVE file - no RIFF header" }, lines.Take(5));
                Assert.Equal("100%", lines.Last());
                // Only the three added files become tracks, numbered in the order they were added.
                Assert.Equal(new[] { "Track01.wav", "Track02.wav", "Track03.wav" }, Directory.GetFiles(run.Disc).Select(Path.GetFileName).Order());
                Assert.Equal(File.ReadAllBytes(cdAudio), File.ReadAllBytes(Path.Combine(run.Disc, "Track01.wav")));
                foreach (string track in Directory.GetFiles(run.Disc))
                {
                    using (WaveFileReader reader = new WaveFileReader(track))
                    {
                        Assert.Equal(new WaveFormat(44100, 16, 2), reader.WaveFormat);
                    }
                }
                using (WaveFileReader reader = new WaveFileReader(Path.Combine(run.Disc, "Track02.wav")))
                {
                    Assert.Equal(1.5, reader.TotalTime.TotalSeconds, 0.01);
                }
            }
        }

        /// <summary>
        /// frames counts samples per channel, so the loop writes frames × channels samples; for
        /// mono at 22050 Hz, 33075 samples give 1.5 s. Each float sample is stored in the writer's
        /// 16-bit format, and the sine keeps the data from being all zeros.
        /// </summary>
        private static string MakeWav(ProgramRun run, string name, WaveFormat format, int frames)
        {
            string path = Path.Combine(run.Root, name);
            using (WaveFileWriter writer = new WaveFileWriter(path, format))
            {
                for (int frame = 0; frame < frames * format.Channels; frame++)
                {
                    writer.WriteSample((float)Math.Sin(frame * 0.05));
                }
            }
            return path;
        }
    }
}
