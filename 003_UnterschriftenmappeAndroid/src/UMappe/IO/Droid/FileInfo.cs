/*
 * Wraps one file path and passes each read, write or delete to a single System.IO.File call, which
 * opens and closes the file every time without keeping a handle.
 */
using System;
using System.IO;

namespace UMappe.IO.Droid
{
    public class FileInfo : IFileInfo
    {
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInfo"/> class for a valid file path.
        /// </summary>
        internal FileInfo(string path)
        {
            // Empty paths are rejected as well, though with ArgumentNullException; whether the
            // file exists is not checked here.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(nameof(path), "Path to file must not be NULL.");
            }

            _path = path;
        }

        /// <inheritdoc/>
        public void Delete()
        {
            File.Delete(_path);
        }

        /// <inheritdoc/>
        public void WriteText(string text)
        {
            File.WriteAllText(_path, text);
        }

        /// <inheritdoc/>
        public void WriteBytes(byte[] bytes)
        {
            File.WriteAllBytes(_path, bytes);
        }

        /// <inheritdoc/>
        public string ReadText()
        {
            return File.ReadAllText(_path);
        }

        /// <inheritdoc/>
        public byte[] ReadBytes()
        {
            return File.ReadAllBytes(_path);
        }
    }
}
