namespace UMappe.Logic
{
    /// <summary>
    /// Node of a Huffman decoding tree.
    /// </summary>
    internal sealed class HuffmanNode
    {
        /// <summary>True for a leaf.</summary>
        internal bool IsLeaf;

        /// <summary>Child for the bit 1.</summary>
        internal HuffmanNode One;

        /// <summary>Child for the bit 0.</summary>
        internal HuffmanNode Zero;

        /// <summary>Symbol of a leaf.</summary>
        internal int Symbol;
    }
}
