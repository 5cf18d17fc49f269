namespace UMappe.Logic
{
    /// <summary>
    /// Tables and tree construction of the block decompression (deflate codes, RFC 1951).
    /// </summary>
    internal static class InflateTables
    {
        /// <summary>Order in which the code lengths of the code length alphabet are stored.</summary>
        internal static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

        /// <summary>Base values of the distance symbols.</summary>
        internal static readonly int[] DistanceBase =
        {
            1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769,
            1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577
        };

        /// <summary>Extra bits of the distance symbols.</summary>
        internal static readonly int[] DistanceExtraBits = { 0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13 };

        private static readonly int[] LengthBase =
        {
            3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258
        };

        private static readonly int[] LengthExtraBits = { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0 };

        /// <summary>Trees of the blocks with fixed codes.</summary>
        internal static readonly BlockTrees FixedTrees = CreateFixedTrees();

        /// <summary>
        /// Returns base value and extra bits of a length symbol (257 - 285).
        /// </summary>
        internal static void GetLengthBase(int symbol, out int baseValue, out int extraBits)
        {
            baseValue = LengthBase[symbol - 257];
            extraBits = LengthExtraBits[symbol - 257];
        }

        /// <summary>
        /// Creates the codes of the symbols from their code lengths.
        /// </summary>
        internal static HuffmanLengthPair[] CreateCodes(int[] lengths)
        {
            var pairs = new HuffmanLengthPair[lengths.Length];
            for (int i = 0; i < lengths.Length; i++)
            {
                pairs[i].Length = lengths[i];
            }
            AssignCanonicalCodes(pairs);
            return pairs;
        }

        /// <summary>
        /// Assigns the canonical Huffman code of each symbol (its index) from the code lengths.
        /// </summary>
        internal static void AssignCanonicalCodes(HuffmanLengthPair[] pairs)
        {
            int maxLength = 0;
            foreach (var pair in pairs)
            {
                if (pair.Length > maxLength)
                {
                    maxLength = pair.Length;
                }
            }

            int[] lengthCount = new int[maxLength + 1];
            foreach (var pair in pairs)
            {
                if (pair.Length > 0)
                {
                    lengthCount[pair.Length]++;
                }
            }

            int[] nextCode = new int[maxLength + 1];
            int code = 0;
            for (int bits = 1; bits <= maxLength; bits++)
            {
                code = (code + lengthCount[bits - 1]) << 1;
                nextCode[bits] = code;
            }

            for (int i = 0; i < pairs.Length; i++)
            {
                if (pairs[i].Length > 0)
                {
                    pairs[i].Symbol = nextCode[pairs[i].Length]++;
                }
            }
        }

        /// <summary>
        /// Builds the trees of a block from the codes of its literal/length and distance symbols.
        /// </summary>
        internal static BlockTrees BuildTrees(HuffmanLengthPair[] literalCodes, HuffmanLengthPair[] distanceCodes)
        {
            return new BlockTrees { LiteralLengthTree = BuildTree(literalCodes), DistanceTree = BuildTree(distanceCodes) };
        }

        /// <summary>
        /// Builds the decoding tree of the given codes; the first bit of a code decides at the root.
        /// </summary>
        internal static HuffmanNode BuildTree(HuffmanLengthPair[] pairs)
        {
            var root = new HuffmanNode();
            for (int symbol = 0; symbol < pairs.Length; symbol++)
            {
                int length = pairs[symbol].Length;
                if (length == 0)
                {
                    continue;
                }

                HuffmanNode node = root;
                for (int bit = length - 1; bit >= 0; bit--)
                {
                    if (((pairs[symbol].Symbol >> bit) & 1) == 1)
                    {
                        node = node.One ?? (node.One = new HuffmanNode());
                    }
                    else
                    {
                        node = node.Zero ?? (node.Zero = new HuffmanNode());
                    }
                }
                node.IsLeaf = true;
                node.Symbol = symbol;
            }
            return root;
        }

        private static BlockTrees CreateFixedTrees()
        {
            int[] literalLengths = new int[288];
            for (int i = 0; i < 288; i++)
            {
                literalLengths[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
            }

            int[] distanceLengths = new int[30];
            for (int i = 0; i < 30; i++)
            {
                distanceLengths[i] = 5;
            }

            return BuildTrees(CreateCodes(literalLengths), CreateCodes(distanceLengths));
        }
    }
}
