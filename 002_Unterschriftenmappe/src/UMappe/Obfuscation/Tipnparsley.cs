using System.IO;

/// <summary>
/// Restores an embedded resource stored in the container format of <see cref="UMappe.Logic.AesEncryptionDecryption"/>.
/// </summary>
internal static class Tipnparsley
{
    internal static Stream Convert(Stream stream) => UMappe.Logic.AesEncryptionDecryption.DecomposeCompressedFile(stream);
}
