namespace UMappe.Helpers.Constants
{
    /// <summary>
    /// Keys of the general texts (AppResources).
    /// </summary>
    public static class BaseResources
    {
        public const string OK = "Ok";
    }
}
