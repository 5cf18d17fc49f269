namespace UMappe.Services.Killswitch
{
    /// <summary>Body of the killswitch query.</summary>
    public class KillswitchRequestData
    {
        public string productId;
        public string deviceOS;
        public string lang;
        public string osVersion;
        public string productVersion;
    }

    /// <summary>Answer of the killswitch query.</summary>
    public class KillswitchResponseData
    {
        public int action;
        public string expDuration;
        public string text;
    }
}
