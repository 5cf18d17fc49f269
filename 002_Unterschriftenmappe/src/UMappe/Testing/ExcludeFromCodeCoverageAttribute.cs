/*
 * Defines a member-less marker attribute. It may appear once on a class, struct, constructor,
 * method, property or event, and derived types do not inherit it.
 */
using System;

namespace UMappe.Testing
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor |
            AttributeTargets.Event | AttributeTargets.Method |
            AttributeTargets.Property | AttributeTargets.Struct,
            AllowMultiple = false, Inherited = false)]
    public sealed class ExcludeFromCodeCoverageAttribute : Attribute
    {
    }
}
