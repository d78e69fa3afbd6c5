using System;
using System.Diagnostics;
using System.IO;

namespace CDBurnerXP.Tests
{
    /// <summary>
    /// A drives folder of its own with drives E (a blank disc) and F (no disc), and the program run
    /// on it in a process of its own, as a user runs it.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "cdburnerxp-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// STARBURNX_SPTD for the runs; null leaves it unset.
        /// </summary>
        public string Sptd = null;

        public ProgramRun()
        {
            Directory.CreateDirectory(Disc);
            Directory.CreateDirectory(Path.Combine(Root, "drives", "F"));
        }

        public string DriveE
        {
            get { return Path.Combine(Root, "drives", "E"); }
        }

        public string Disc
        {
            get { return Path.Combine(DriveE, "disc"); }
        }

        /// <summary>
        /// Makes a file below Root and gives its path.
        /// </summary>
        public string MakeFile(string name, int size)
        {
            string path = Path.Combine(Root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            byte[] content = new byte[size];
            new Random(size).NextBytes(content);
            File.WriteAllBytes(path, content);
            return path;
        }

        public Process Start(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet");
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CDBurnerXP.dll"));
            foreach (string arg in args)
            {
                start.ArgumentList.Add(arg);
            }
            start.RedirectStandardOutput = true;
            start.Environment["STARBURNX_DRIVES"] = Path.Combine(Root, "drives");
            start.Environment.Remove("STARBURNX_SPTD");
            if (Sptd != null)
            {
                start.Environment["STARBURNX_SPTD"] = Sptd;
            }
            return Process.Start(start);
        }

        public (int ExitCode, string Output) Run(params string[] args)
        {
            using (Process process = Start(args))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
