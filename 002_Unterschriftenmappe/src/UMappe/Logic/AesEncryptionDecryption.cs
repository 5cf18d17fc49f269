using System.IO;
using System.Security.Cryptography;

namespace UMappe.Logic
{
    /// <summary>
    /// Restores files that consist of a header, an optionally AES encrypted and optionally compressed body.
    /// </summary>
    internal class AesEncryptionDecryption
    {
        /// <summary>
        /// Reads the header of the stream, restores the AES key and IV from it and returns the
        /// decrypted and/or decompressed body as a memory stream positioned at its start.
        /// </summary>
        /// <param name="stream">Stream holding the stored file.</param>
        public static MemoryStream DecomposeCompressedFile(Stream stream)
        {
            MemoryStream memoryStream;
            BinaryReader br = new BinaryReader(stream);
            // Crypto provider for the AES - this will hold the decryption key / IV
            Aes aes = Aes.Create();
            // Flags
            bool gzipCompressFile = br.ReadBoolean();
            bool ecbCompression = br.ReadBoolean();
            // Metadata section length
            int lenOfTheMetadataSection = br.ReadUInt16();
            byte[] randomizedMetadataSection = new byte[lenOfTheMetadataSection];
            // Metadata section
            br.Read(randomizedMetadataSection, 0, lenOfTheMetadataSection);
            byte[] pseudoSalt = new byte[4];
            br.Read(pseudoSalt, 0, 4);
            for (int a = 0; a < lenOfTheMetadataSection; a++)
            {
                randomizedMetadataSection[a] ^= pseudoSalt[a % 4];
            }
            // Load the compressed file metadata from the Metadata byte array
            using (MemoryStream ms = new MemoryStream(randomizedMetadataSection, false))
            using (BinaryReader brms = new BinaryReader(ms))
            {
                // Original file information
                string origFileName = brms.ReadString();
                bool origFileGzipCompressed = brms.ReadBoolean();
                int lenOfInitializationVector = brms.ReadByte();
                byte[] ivData = new byte[lenOfInitializationVector];
                brms.Read(ivData, 0, lenOfInitializationVector);
                // Set the AES's IV
                aes.IV = ivData;
                // Read the decryption key and its length
                int lenOfAESKeyData = brms.ReadByte();
                byte[] aesKeyData = new byte[lenOfAESKeyData];
                brms.Read(aesKeyData, 0, lenOfAESKeyData);
                memoryStream = new MemoryStream();
                // Set the AES's key
                aes.Key = aesKeyData;
            }
            // The first flag marks an encrypted body, the second one a compressed body
            if (gzipCompressFile)
            {
                using (CryptoStream cs = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    if (ecbCompression)
                    {
                        // Decrypt and decompress
                        MemoryByteArrayCompressionDecompression.DecompressStreamPipe(cs, memoryStream);
                    }
                    else
                    {
                        // Decrypt only
                        CopyStream(cs, memoryStream);
                    }
                }
            }
            else
            {
                if (ecbCompression)
                {
                    // Decompress only
                    MemoryByteArrayCompressionDecompression.DecompressStreamPipe(stream, memoryStream);
                }
                else
                {
                    CopyStream(stream, memoryStream);
                }
            }

            memoryStream.Position = 0;
            return memoryStream;
        }

        /// <summary>
        /// Copies the remaining content of one stream into another.
        /// </summary>
        /// <param name="source">Stream to read from.</param>
        /// <param name="destination">Stream to write to.</param>
        private static void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[4096];
            int size;
            while ((size = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, size);
            }
        }
    }
}
