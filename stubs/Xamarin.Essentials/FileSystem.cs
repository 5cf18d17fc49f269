// Stand-in for Xamarin.Essentials: FileSystem — the app's folders under the phone's data folder (env PHONE_DATA_DIR),
// and the app package's files (Android assets): the folder "Assets" next to the program, or env PHONE_ASSETS_DIR.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Android.App.Application.Context.FilesDir.AbsolutePath;

        public static string CacheDirectory => Android.App.Application.Context.CacheDir.AbsolutePath;

        public static Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }
            string assets = Environment.GetEnvironmentVariable("PHONE_ASSETS_DIR");
            if (string.IsNullOrEmpty(assets))
            {
                assets = Path.Combine(AppContext.BaseDirectory, "Assets");
            }
            string path = Path.Combine(assets, filename.Replace('\\', '/'));
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"The app package has no file {filename}.", path);
            }
            return Task.FromResult<Stream>(File.OpenRead(path));
        }
    }
}
