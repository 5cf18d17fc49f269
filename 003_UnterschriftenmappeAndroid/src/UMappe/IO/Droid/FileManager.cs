/*
 * Resolves app storage locations under the Personal special folder and hands out FileInfo objects:
 * GetFile only for files that exist, and CreateFile only when overwriting is allowed.
 */
using System;
using System.IO;

namespace UMappe.IO.Droid
{
    public class FileManager : IFileManager
    {
        /// <inheritdoc/>
        public string GetPathToAppDocuments()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <inheritdoc/>
        public string GetPathToMaps()
        {
            // CreateDirectory does nothing if the folder already exists, so each call makes sure
            // the packages folder is there and returns the same full path.
            string directory = Path.Combine(GetPathToAppDocuments(), "packages");
            DirectoryInfo directoryInfo = Directory.CreateDirectory(directory);

            return directoryInfo.FullName;
        }

        /// <inheritdoc/>
        public bool CheckIfPathExists(string path)
        {
            try
            {
                // File.Exists is false for directories and for null or invalid paths, and any
                // exception also gives false.
                return File.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public IFileInfo GetFile(string path)
        {
            if (!CheckIfPathExists(path))
            {
                throw new FileNotFoundException($"File '{path ?? "<NULL>"}' does not exist.");
            }

            return new FileInfo(path);
        }

        public IFileInfo CreateFile(string path, bool overwriteExistingFile = false)
        {
            if (!overwriteExistingFile)
            {
                throw new NotSupportedException("File is always overwritten.");
            }

            // File.Create truncates an existing file to zero length, and Dispose closes the
            // returned stream so later reads and writes through FileInfo can open the file.
            File.Create(path).Dispose();

            return new FileInfo(path);
        }
    }
}
