namespace UMappe.IO
{
    /// <summary>
    /// A file of the platform.
    /// </summary>
    public interface IFileInfo
    {
        void Delete();
    }
}
