// Stand-in for Mono.Android: Java.Lang.JavaSystem (system properties; "http.agent" is the phone's user agent, env PHONE_USER_AGENT).
using System;

namespace Java.Lang
{
    public static class JavaSystem
    {
        public static string GetProperty(string name)
        {
            if (name != "http.agent")
            {
                return null;
            }
            string agent = Environment.GetEnvironmentVariable("PHONE_USER_AGENT");
            return string.IsNullOrEmpty(agent) ? "Dalvik/2.1.0 (Linux; U; Android 13; Pixel 7 Build/TQ3A.230805.001)" : agent;
        }
    }
}
