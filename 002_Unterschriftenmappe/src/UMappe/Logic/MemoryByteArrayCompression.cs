using System;
using System.IO;

namespace UMappe.Logic
{
    internal struct HuffmanLengthPair
    {
        public int Symbol;
        public int Length;
    }

    /// <summary>
    /// Decompresses deflate style block compressed data.
    /// </summary>
    internal sealed class MemoryByteArrayCompressionDecompression
    {
        /// <summary>
        /// Decompresses the input stream and writes the result into the output stream.
        /// </summary>
        /// <param name="messageReadStream">Compressed input.</param>
        /// <param name="cryptoStream">Output for the decompressed data.</param>
        public static void DecompressStreamPipe(Stream messageReadStream, Stream cryptoStream)
        {
            byte[] buffer = new byte[4096];
            Inflater inflater = new Inflater(messageReadStream);
            while (true)
            {
                int size = inflater.Read(buffer, 0, buffer.Length);
                if (size > 0)
                {
                    cryptoStream.Write(buffer, 0, size);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Reads compressed blocks from a stream and returns the decompressed bytes.
        /// </summary>
        public sealed class Inflater
        {
            private const int StoredBlock = 3;
            private const int FixedBlock = 7;
            private const int DynamicBlock = 8;
            private const int EndOfBlockSymbol = 256;
            private const int LastLengthSymbol = 285;

            private BufferIn _input;
            private BlockTrees _trees;
            private bool _lastBlock;
            private int _storedRemaining;
            private long _blockStartBit;
            private long _blockEndBit;
            private bool _finished;
            private int _pendingLength;
            private bool _endOfBlock;
            private BufferOut _window = new BufferOut(32769);
            private int _blockType = -1;
            private int _distance = -1;

            public Inflater(Stream stream) => _input = new BufferIn(stream);

            /// <summary>
            /// Reads up to <paramref name="count"/> decompressed bytes into the buffer.
            /// </summary>
            public int Read(byte[] buffer, int offset, int count)
            {
                if (count == 0 || _finished)
                {
                    return 0;
                }

                int totalRead = 0;
                while (totalRead < count)
                {
                    while (_blockType < 0 && !_finished)
                    {
                        _finished = !ReadBlockHeader();
                    }
                    if (_finished)
                    {
                        break;
                    }

                    int read = ReadBlockData(buffer, offset + totalRead, count - totalRead);
                    if (read > 0)
                    {
                        totalRead += read;
                    }
                    else
                    {
                        _blockType = -1;
                    }
                }
                return totalRead;
            }

            /// <summary>
            /// Skips the given number of decompressed bytes.
            /// </summary>
            /// <returns>True when all bytes could be skipped.</returns>
            public bool Skip(int count)
            {
                byte[] buffer = new byte[1024];
                int read;
                while (count > 0 && (read = Read(buffer, 0, Math.Min(1024, count))) > 0)
                {
                    count -= read;
                }
                return count <= 0;
            }

            /// <summary>
            /// Reads and discards everything up to the end of the compressed data.
            /// </summary>
            public void SkipToEnd()
            {
                byte[] buffer = new byte[1024];
                while (Read(buffer, 0, 1024) > 0)
                {
                }
            }

            private bool ReadBlockHeader()
            {
                if (_lastBlock)
                {
                    return false;
                }

                _blockStartBit = _input._totalBitsRead;
                _lastBlock = _input.BufferWithBitCount(1) > 0;
                _blockType = _input.BufferWithBitCount(4);
                if (_blockType == StoredBlock)
                {
                    _input.Flushbits();
                    int length = _input.BufferWithBitCount(16) ^ 50626;
                    _storedRemaining = length;
                    _endOfBlock = true;
                }
                else if (_blockType == FixedBlock)
                {
                    _storedRemaining = 0;
                    _trees = InflateTables.FixedTrees;
                    _endOfBlock = false;
                }
                else if (_blockType == DynamicBlock)
                {
                    ReadDynamicTrees(_input, out HuffmanLengthPair[] literalCodes, out HuffmanLengthPair[] distanceCodes);
                    _storedRemaining = 0;
                    _trees = InflateTables.BuildTrees(literalCodes, distanceCodes);
                    _endOfBlock = false;
                }
                _blockEndBit = _input._totalBitsRead;
                return true;
            }

            private int ReadBlockData(byte[] buffer, int offset, int count)
            {
                int start = offset;
                if (_blockType == StoredBlock)
                {
                    if (_storedRemaining > 0)
                    {
                        int length = Math.Min(count, _storedRemaining);
                        _input.Buffer(buffer, offset, length);
                        _window.Write(buffer, offset, length);
                        _storedRemaining -= length;
                        count -= length;
                        offset += length;
                    }
                }
                else if (!_endOfBlock)
                {
                    if (_pendingLength > 0)
                    {
                        CopyPending(buffer, ref offset, ref count);
                    }
                    while (count > 0)
                    {
                        int symbol = DecodeSymbol(_input, _trees.LiteralLengthTree);
                        _endOfBlock = symbol == EndOfBlockSymbol;
                        if (_endOfBlock)
                        {
                            break;
                        }
                        if (symbol < EndOfBlockSymbol)
                        {
                            buffer[offset++] = (byte)symbol;
                            _window.Write((byte)symbol);
                            count--;
                        }
                        else if (symbol <= LastLengthSymbol)
                        {
                            int length = DecodeLength(_input, symbol);
                            _distance = DecodeDistance(_input, _trees.DistanceTree);
                            _pendingLength = length;
                            CopyPending(buffer, ref offset, ref count);
                        }
                    }
                }
                _blockEndBit = _input._totalBitsRead;
                return offset - start;
            }

            private void CopyPending(byte[] buffer, ref int offset, ref int count)
            {
                int length = Math.Min(_pendingLength, count);
                byte[] data = _window.GetBuffer(_distance, Math.Min(length, _distance));
                count -= length;
                _pendingLength -= length;
                while (length > data.Length)
                {
                    Array.Copy(data, 0, buffer, offset, data.Length);
                    offset += data.Length;
                    length -= data.Length;
                    _window.Write(data, 0, data.Length);
                }
                Array.Copy(data, 0, buffer, offset, length);
                offset += length;
                _window.Write(data, 0, length);
            }

            private static int DecodeSymbol(BufferIn input, HuffmanNode node)
            {
                while (node != null && !node.IsLeaf)
                {
                    node = input.BufferWithBitCount(1) > 0 ? node.One : node.Zero;
                }
                return node.Symbol;
            }

            private static int DecodeLength(BufferIn input, int symbol)
            {
                InflateTables.GetLengthBase(symbol, out int baseValue, out int extraBits);
                if (extraBits > 0)
                {
                    return baseValue + input.BufferWithBitCount(extraBits);
                }
                return baseValue;
            }

            private static int DecodeDistance(BufferIn input, HuffmanNode tree)
            {
                int code = DecodeSymbol(input, tree);
                int baseValue = InflateTables.DistanceBase[code];
                int extraBits = InflateTables.DistanceExtraBits[code];
                if (extraBits <= 0)
                {
                    return baseValue;
                }
                return baseValue + input.BufferWithBitCount(extraBits);
            }

            private void ReadDynamicTrees(BufferIn input, out HuffmanLengthPair[] literalCodes, out HuffmanLengthPair[] distanceCodes)
            {
                int literalCount = input.BufferWithBitCount(5) + 257;
                int distanceCount = input.BufferWithBitCount(5) + 1;
                int codeLengthCount = input.BufferWithBitCount(4) + 4;
                int[] order = InflateTables.CodeLengthOrder;
                int[] codeLengthLengths = new int[19];
                for (int i = 0; i < codeLengthCount; i++)
                {
                    codeLengthLengths[order[i]] = input.BufferWithBitCount(3);
                }

                HuffmanNode codeLengthTree = InflateTables.BuildTree(InflateTables.CreateCodes(codeLengthLengths));
                int[] lengths = ReadCodeLengths(input, codeLengthTree, literalCount + distanceCount);

                literalCodes = new HuffmanLengthPair[literalCount];
                for (int i = 0; i < literalCount; i++)
                {
                    literalCodes[i].Length = lengths[i];
                }
                InflateTables.AssignCanonicalCodes(literalCodes);

                distanceCodes = new HuffmanLengthPair[distanceCount];
                for (int i = 0; i < distanceCount; i++)
                {
                    distanceCodes[i].Length = lengths[i + literalCount];
                }
                InflateTables.AssignCanonicalCodes(distanceCodes);
            }

            private static int[] ReadCodeLengths(BufferIn input, HuffmanNode tree, int count)
            {
                int[] lengths = new int[count];
                int index = 0;
                while (index < count)
                {
                    int symbol = DecodeSymbol(input, tree);
                    if (symbol < 16)
                    {
                        lengths[index] = symbol;
                    }
                    else if (symbol == 16)
                    {
                        // Repeat the previous length
                        int repeat = input.BufferWithBitCount(2) + 3;
                        for (int i = 0; i < repeat; i++)
                        {
                            lengths[index + i] = lengths[index - 1];
                        }
                        index += repeat - 1;
                    }
                    else if (symbol == 17)
                    {
                        // Short run of zero lengths
                        int repeat = input.BufferWithBitCount(3) + 3;
                        index += repeat - 1;
                    }
                    else if (symbol == 18)
                    {
                        // Long run of zero lengths
                        int repeat = input.BufferWithBitCount(7) + 11;
                        index += repeat - 1;
                    }
                    index++;
                }
                return lengths;
            }
        }

        private sealed class BufferIn
        {
            private uint _bits = 0;
            private int _offset = 0;
            private int _bitCount = 0;

            private System.IO.Stream _readStream;

            internal long _totalBitsRead = 0;

            internal BufferIn(System.IO.Stream readStream)
            {
                _readStream = readStream;
            }

            internal int BufferWithBitCount(int bitCount)
            {
                // Count the bits handed out
                _totalBitsRead += bitCount;
                int missingBits = bitCount - (_bitCount - _offset);

                while (missingBits > 0)
                {
                    // Pull from the input stream
                    _bits |= checked((uint)_readStream.ReadByte()) << _bitCount;
                    // Increment the number of buffered bits
                    _bitCount += 8;
                    // Continue until enough bits are buffered
                    missingBits -= 8;
                }

                // Extract the requested bits
                int returnInt = (int)(_bits >> _offset) & (1 << bitCount) - 1;

                // Advance past the bits that were read
                _offset += bitCount;

                if (_bitCount == _offset)
                {
                    // All buffered bits consumed
                    _bitCount = _offset = 0;
                    _bits = 0;
                    return returnInt;
                }
                else if (_offset >= 8)
                {
                    // Drop the consumed bits from the buffer
                    _bits >>= _offset;
                    _bitCount -= _offset;
                    _offset = 0;
                }
                return returnInt;
            }

            internal void Flushbits()
            {
                int bitCountCopy = _bitCount;
                int offsetCopy = _offset;

                // Skip the rest of the partially read byte
                if (bitCountCopy != offsetCopy)
                {
                    // Update the total bits read
                    _totalBitsRead += (_bitCount - _offset);
                }
                // Reset length and offset
                _bitCount = _offset = 0;
                _bits = 0u;
            }

            internal void Buffer(byte[] buffer, int offset, int size)
            {
                int read = _readStream.Read(buffer, offset, size);

                _totalBitsRead += (read << 3);
            }
        }

        private sealed class BufferOut
        {
            private byte[] buffer;

            private int _offset;

            internal int capacity;

            internal long _totalLengthOfFile;

            internal BufferOut(int windowSize)
            {
                capacity = windowSize;
                buffer = new byte[windowSize];
            }

            internal void Write(byte b)
            {
                buffer[_offset++] = b;
                if (_offset >= capacity)
                {
                    _offset = 0;
                }
                _totalLengthOfFile += 1L;
            }

            internal void Write(byte[] data, int offset, int size)
            {
                // Total written length += size
                _totalLengthOfFile += size;

                if (size >= capacity)
                {
                    System.Array.Copy(data, offset, buffer, 0, capacity);
                    _offset = 0;
                    return;
                }

                // If this would write beyond the end of the buffer... wrap around
                if (_offset + size > capacity)
                {
                    int firstPart = capacity - _offset;
                    int secondPart = _offset + size - capacity;
                    System.Array.Copy(data, offset, buffer, _offset, firstPart);
                    System.Array.Copy(data, offset + firstPart, buffer, 0, secondPart);
                    _offset = secondPart;
                    return;
                }
                System.Array.Copy(data, offset, buffer, _offset, size);
                _offset += size;

                // If the offset is capacity, we're at the end - reset it with 0
                if (_offset == capacity)
                {
                    _offset = 0;
                }
            }

            internal byte[] GetBuffer(int distance, int size)
            {
                byte[] array = new byte[size];
                if (distance > _offset)
                {
                    int size2 = distance - _offset;
                    if (size2 >= size)
                    {
                        System.Array.Copy(buffer, capacity - size2, array, 0, size);
                        return array;
                    }
                    System.Array.Copy(buffer, 0, array, size2, size - size2);
                    System.Array.Copy(buffer, capacity - size2, array, 0, size2);
                }
                else
                {
                    System.Array.Copy(buffer, _offset - distance, array, 0, size);
                }
                return array;
            }
        }
    }
}
