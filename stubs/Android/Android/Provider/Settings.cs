// Stand-in for Mono.Android: Android.Provider.Settings.Secure (the android id: env PHONE_ANDROID_ID, else a random id
// kept in the phone's data folder) and the ContentResolver it reads through.
using System;
using System.IO;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                if (name != AndroidId)
                {
                    return null;
                }
                string id = Environment.GetEnvironmentVariable("PHONE_ANDROID_ID");
                if (!string.IsNullOrEmpty(id))
                {
                    return id;
                }
                string file = Path.Combine(Android.Content.Context.PhoneDataDirectory, "android_id");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }
}
