#pragma warning disable CS8981 // the type name is the one the obfuscated callers use
namespace UMappe.Logic
{
    /// <summary>
    /// Decoding trees of a compressed block.
    /// </summary>
    internal sealed class s
    {
        /// <summary>Tree of the literal/length symbols.</summary>
        internal r a;

        /// <summary>Tree of the distance symbols.</summary>
        internal r l;
    }
}
