// Stand-in for Mono.Android: Android.Content.Context. The app's folders live under the phone's data folder
// (env PHONE_DATA_DIR, else ".phone" under the current directory); the package name comes from env PHONE_PACKAGE_NAME.
using System;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        /// <summary>The app's data folder: env PHONE_DATA_DIR, else ".phone" under the current directory (created on first use).</summary>
        public static string PhoneDataDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = System.IO.Path.Combine(Environment.CurrentDirectory, ".phone");
                }
                dir = System.IO.Path.GetFullPath(dir);
                System.IO.Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Package name: env PHONE_PACKAGE_NAME, else "Orange.Mappe.de".</summary>
        public virtual string PackageName
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("PHONE_PACKAGE_NAME");
                return string.IsNullOrEmpty(name) ? "Orange.Mappe.de" : name;
            }
        }

        public virtual Java.IO.File FilesDir => new Java.IO.File(PhoneDataDirectory);

        public virtual Java.IO.File CacheDir
        {
            get
            {
                string dir = System.IO.Path.Combine(PhoneDataDirectory, "cache");
                System.IO.Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public virtual Context ApplicationContext => Android.App.Application.Context;
    }
}
