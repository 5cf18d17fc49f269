/*
 * Reads a zip stream and returns each entry's full path and decoded text as pairs, in the
 * archive's entry order, with all contents held in memory.
 */
using System;
using System.IO;
using UMappe.Entities;

namespace UMappe.Services.XML
{
    public static class XMLZipService
    {
        public static System.Collections.Generic.List<Tuple<string, string>> GetZipXMLContents(Stream file)
        {
            System.Collections.Generic.List<Tuple<string, string>> xmlContents = new System.Collections.Generic.List<Tuple<string, string>>();
            // Disposing the archive also closes the caller's stream, because it is opened without
            // leaveOpen.
            using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(file, System.IO.Compression.ZipArchiveMode.Read))
            {
                foreach (System.IO.Compression.ZipArchiveEntry entry in archive.Entries)
                {
                    using (Stream zipStream = entry.Open())
                    using (StreamReader reader = new StreamReader(zipStream))
                    {
                        string xmlRawText = reader.ReadToEnd();
                        xmlContents.Add(new Tuple<string, string>(entry.FullName, xmlRawText));
                    }
                }
            }

            return xmlContents;
        }
    }
}
