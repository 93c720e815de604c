// Stand-in for the host platform: NationalInstruments.Core.IO's long-path helpers, handing on to System.IO.
using System;
using System.IO;

namespace NationalInstruments.Core.IO
{
    public static class LongPath
    {
        public static string GetDirectoryName(string path) => Path.GetDirectoryName(path);

        public static string GetFileNameWithoutExtension(string path) => Path.GetFileNameWithoutExtension(path);

        public static string GetExtension(string path) => Path.GetExtension(path);

        public static string Combine(string path1, string path2) => Path.Combine(path1, path2);

        public static char[] GetInvalidPathChars() => Path.GetInvalidPathChars();

        public static char[] GetInvalidFileNameChars() => Path.GetInvalidFileNameChars();
    }

    public static class LongPathFile
    {
        /// <summary>Whether the file exists; an empty or invalid name throws ArgumentException.</summary>
        public static bool CheckFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new ArgumentException("The file name is empty or invalid.", nameof(fileName));
            }
            return File.Exists(Path.GetFullPath(fileName));
        }

        public static bool IsReadOnly(string fileName) => new FileInfo(fileName).IsReadOnly;

        public static FileStream Open(string fileName, FileMode mode) => new FileStream(fileName, mode);

        public static FileStream OpenRead(string fileName) => File.OpenRead(fileName);
    }
}
