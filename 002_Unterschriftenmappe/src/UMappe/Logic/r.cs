#pragma warning disable CS8981 // the type name is the one the obfuscated callers use
namespace UMappe.Logic
{
    /// <summary>
    /// Node of a Huffman decoding tree.
    /// </summary>
    internal sealed class r
    {
        /// <summary>True for a leaf.</summary>
        internal bool a;

        /// <summary>Child for the bit 1.</summary>
        internal r b;

        /// <summary>Child for the bit 0.</summary>
        internal r m;

        /// <summary>Symbol of a leaf.</summary>
        internal int l;
    }
}
