using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UMappe.Logic;
using Xunit;

namespace Unterschriftenmappe.Tests.Services.Logic
{
    /// <summary>
    /// The stored files of AesEncryptionDecryption: header with AES key and IV, body optionally AES encrypted and/or
    /// compressed in blocks (1 bit last block, 4 bits block type: 3 stored, 7 fixed codes, 8 dynamic codes; deflate codes otherwise).
    /// </summary>
    public class CompressedFileTests
    {
        private class BitWriter
        {
            private readonly List<byte> bytes = new List<byte>();
            private int bitCount;

            public void Bits(int value, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    if (bitCount % 8 == 0) bytes.Add(0);
                    if (((value >> i) & 1) == 1) bytes[bytes.Count - 1] |= (byte)(1 << (bitCount % 8));
                    bitCount++;
                }
            }

            /// <summary>A Huffman code, its first bit first.</summary>
            public void Code(int code, int length)
            {
                for (int i = length - 1; i >= 0; i--) Bits((code >> i) & 1, 1);
            }

            public void Literal(byte b)
            {
                if (b < 144) Code(0x30 + b, 8); else Code(0x190 + b - 144, 9);
            }

            public void AlignAndRaw(byte[] raw)
            {
                bitCount = bytes.Count * 8;
                bytes.AddRange(raw);
                bitCount = bytes.Count * 8;
            }

            public byte[] ToArray() => bytes.ToArray();
        }

        private static byte[] FileOf(byte[] body, bool encrypted, bool compressed, Aes aes)
        {
            var metadata = new MemoryStream();
            var writer = new BinaryWriter(metadata);
            writer.Write("orders.bin");
            writer.Write(false);
            writer.Write((byte)aes.IV.Length);
            writer.Write(aes.IV);
            writer.Write((byte)aes.Key.Length);
            writer.Write(aes.Key);
            byte[] meta = metadata.ToArray();
            byte[] salt = { 0x5A, 0x13, 0xC7, 0x01 };
            for (int i = 0; i < meta.Length; i++) meta[i] ^= salt[i % 4];

            var file = new MemoryStream();
            var fileWriter = new BinaryWriter(file);
            fileWriter.Write(encrypted);
            fileWriter.Write(compressed);
            fileWriter.Write((ushort)meta.Length);
            fileWriter.Write(meta);
            fileWriter.Write(salt);
            fileWriter.Write(encrypted ? aes.CreateEncryptor().TransformFinalBlock(body, 0, body.Length) : body);
            return file.ToArray();
        }

        private static string Restore(byte[] file) =>
            Encoding.UTF8.GetString(AesEncryptionDecryption.DecomposeCompressedFile(new MemoryStream(file)).ToArray());

        [Fact]
        public void AnEncryptedBlockWithFixedCodesIsDecompressed()
        {
            // "Auftrag Auftrag!": 8 literals, a copy of 7 bytes 8 back, a literal, end of block
            var bits = new BitWriter();
            bits.Bits(1, 1);
            bits.Bits(7, 4);
            foreach (byte b in Encoding.ASCII.GetBytes("Auftrag ")) bits.Literal(b);
            bits.Code(261 - 256, 7); // length 7
            bits.Code(5, 5);         // distance 7-8: base 7, 1 extra bit
            bits.Bits(1, 1);
            bits.Literal((byte)'!');
            bits.Code(0, 7);         // end of block

            using (Aes aes = Aes.Create())
            {
                Assert.Equal("Auftrag Auftrag!", Restore(FileOf(bits.ToArray(), true, true, aes)));
            }
        }

        [Fact]
        public void StoredBlocksAndPlainBodiesAreTakenAsTheyAre()
        {
            byte[] text = Encoding.UTF8.GetBytes("Überweisung");
            var bits = new BitWriter();
            bits.Bits(1, 1);
            bits.Bits(3, 4);
            bits.AlignAndRaw(new[] { (byte)((text.Length ^ 50626) & 0xFF), (byte)((text.Length ^ 50626) >> 8) });
            bits.AlignAndRaw(text);

            using (Aes aes = Aes.Create())
            {
                Assert.Equal("Überweisung", Restore(FileOf(bits.ToArray(), false, true, aes)));
                Assert.Equal("Überweisung", Restore(FileOf(text, true, false, aes)));
            }
        }
    }
}
