// Stand-in for Xamarin.Essentials: Launcher, Browser and Share open nothing; they record what they were asked to open
// in ExternalRequests (a list the screen can show) and write a line on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>What the app asked other apps to open (URIs, files, shares), oldest first.</summary>
    public static class ExternalRequests
    {
        private static readonly object s_gate = new object();
        private static readonly List<string> s_items = new List<string>();

        public static event EventHandler<string> Requested;

        public static IReadOnlyList<string> Items
        {
            get
            {
                lock (s_gate)
                {
                    return s_items.ToArray();
                }
            }
        }

        internal static Task<bool> Record(string what)
        {
            lock (s_gate)
            {
                s_items.Add(what);
            }
            Console.WriteLine("[phone] " + what);
            Requested?.Invoke(null, what);
            return Task.FromResult(true);
        }
    }

    public abstract class FileBase
    {
        protected FileBase(string fullPath, string contentType = null)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
            ContentType = contentType;
        }

        public string FullPath { get; }

        public string ContentType { get; set; }

        public string FileName => Path.GetFileName(FullPath);
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath, string contentType = null)
            : base(fullPath, contentType)
        {
        }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath, string contentType = null)
            : base(fullPath, contentType)
        {
        }
    }

    public class OpenFileRequest
    {
        public string Title { get; set; }

        public ReadOnlyFile File { get; set; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }

        public System.Drawing.Rectangle PresentationSourceBounds { get; set; }
    }

    public static class Launcher
    {
        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task<bool> OpenAsync(Uri uri) => ExternalRequests.Record("Launcher.OpenAsync " + uri);

        public static Task<bool> OpenAsync(OpenFileRequest request) => ExternalRequests.Record($"Launcher.OpenAsync file {request.File?.FullPath}");
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task<bool> OpenAsync(Uri uri) => ExternalRequests.Record("Browser.OpenAsync " + uri);
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request) => ExternalRequests.Record($"Share.RequestAsync {request.Title}: file {request.File?.FullPath} ({request.File?.ContentType})");
    }
}
