#pragma warning disable CS8981 // the type name is the one the obfuscated callers use
/// <summary>
/// String lookup of the obfuscator: returns the string stored under the given key in the embedded resource "SOzM".
/// </summary>
internal static class n
{
    internal static string a(int i) => UnbelievableString.Get(i);
}
