// Stand-in for Mono.Android: Android.Runtime (the JNI environment handed to native code; [GeneratedEnum] marks bound enums).
using System;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        /// <summary>There is no Java VM here: native code gets a null JNI environment.</summary>
        public static IntPtr Handle => IntPtr.Zero;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
