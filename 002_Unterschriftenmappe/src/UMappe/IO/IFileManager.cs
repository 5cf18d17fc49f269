namespace UMappe.IO
{
    /// <summary>
    /// Files of the app on the platform.
    /// </summary>
    public interface IFileManager
    {
        string GetPathToAppDocuments();
        bool CheckIfPathExists(string path);
        IFileInfo GetFile(string path);
    }
}
