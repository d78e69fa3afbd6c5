/*
 * Holds one -file or -folder argument: the source path and the target path from the key's
 * brackets, both trimmed. IsFile and IsDir query the file system on each read and yield false if
 * that query throws.
 */
using System;
using System.IO;

namespace CDBurnerXP.CommandLine
{
    public struct FileFolderArgument
    {
        public string SourcePath;
        public string TargetPath;

        public bool IsFile
        {
            get
            {
                try
                {
                    return File.Exists(this.SourcePath);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool IsDir
        {
            get
            {
                try
                {
                    return Directory.Exists(this.SourcePath);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Trim needs non-null strings; the parser passes "" when there is no target.
        /// </summary>
        public FileFolderArgument(string source, string target)
        {
            this.SourcePath = source.Trim();
            this.TargetPath = target.Trim();
        }
    }
}
