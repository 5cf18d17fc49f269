// Stand-in for Syncfusion.Compression.Zip.ZipArchive: reads a zip stream through System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Syncfusion.Compression.Zip
{
    public class ZipArchive : IDisposable
    {
        public List<ZipArchiveItem> Items { get; } = new List<ZipArchiveItem>();

        /// <summary>Reads every entry of the zip in <paramref name="stream"/>.</summary>
        public void Open(Stream stream, bool closeStream)
        {
            using (var archive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Read, !closeStream))
            {
                foreach (var entry in archive.Entries)
                {
                    var data = new MemoryStream();
                    using (var entryStream = entry.Open())
                    {
                        entryStream.CopyTo(data);
                    }
                    data.Position = 0;
                    Items.Add(new ZipArchiveItem(data));
                }
            }
        }

        public void Dispose()
        {
            foreach (var item in Items)
            {
                item.DataStream.Dispose();
            }
            Items.Clear();
        }
    }

    public class ZipArchiveItem
    {
        internal ZipArchiveItem(Stream dataStream)
        {
            DataStream = dataStream;
        }

        public Stream DataStream { get; }
    }
}
