using System.Collections.Generic;

namespace UMappe.Services.Channel
{
    /// <summary>Body of the channel (branding) request.</summary>
    public class ChannelRequestData
    {
        public string blz;
        public string clientId;
        public string manufacturer;
        public string model;
        public string osVersion;
        public int platformId;
        public int productId;
        public string productVersion;
        public int screenHeight;
        public int screenWidth;
        public bool promotionsWanted;
        public List<Service> services;
    }
}
