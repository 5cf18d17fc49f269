namespace UMappe.Logic
{
    /// <summary>
    /// Decoding trees of a compressed block.
    /// </summary>
    internal sealed class BlockTrees
    {
        /// <summary>Tree of the literal/length symbols.</summary>
        internal HuffmanNode LiteralLengthTree;

        /// <summary>Tree of the distance symbols.</summary>
        internal HuffmanNode DistanceTree;
    }
}
