namespace UMappe.Configuration
{
    /// <summary>
    /// Data of the app and the device, given by the platform.
    /// </summary>
    public interface IAppInfos
    {
        string Identifier { get; }
        string BuildNumber { get; }
        string Version { get; }
        string DeviceID { get; }
        string GetUserAgent();
        double ScreenWidth { get; }
        double ScreenHeight { get; }
        string DevicePushToken { get; }
        string RuntimePlatform { get; }
    }
}
