// Stand-in for Mono.Android: Java.Lang.Object, the base of every Java-backed type.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
