// Stand-in for Mono.Android: Android.Content.PM.PackageManager — the packages installed on the phone: the app itself
// (env PHONE_PACKAGE_NAME, version 1.0.0 / 1) and the packages named in env PHONE_INSTALLED_PACKAGES (comma separated;
// none by default). Package names are compared ignoring case (the app looks itself up by its lower-cased name).
using System;
using System.Linq;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 0x1,
        MetaData = 0x80
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }

        [Obsolete("deprecated")]
        public int VersionCode { get; internal set; }

        public long LongVersionCode { get; internal set; }
    }

    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (!IsInstalled(packageName))
            {
                throw new NameNotFoundException(packageName);
            }
            bool self = string.Equals(packageName, Android.App.Application.Context.PackageName, StringComparison.OrdinalIgnoreCase);
#pragma warning disable 618
            return new PackageInfo { VersionName = self ? "1.0.0" : "1.0", VersionCode = 1, LongVersionCode = 1 };
#pragma warning restore 618
        }

        /// <summary>The launcher intent of an installed package, else null.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (!IsInstalled(packageName))
            {
                return null;
            }
            return new Intent(Intent.ActionMain) { Package = packageName }.AddCategory(Intent.CategoryLauncher);
        }

        private static bool IsInstalled(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
            {
                return false;
            }
            string others = Environment.GetEnvironmentVariable("PHONE_INSTALLED_PACKAGES") ?? "";
            return string.Equals(packageName, Android.App.Application.Context.PackageName, StringComparison.OrdinalIgnoreCase)
                || others.Split(',').Any(p => string.Equals(p.Trim(), packageName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
