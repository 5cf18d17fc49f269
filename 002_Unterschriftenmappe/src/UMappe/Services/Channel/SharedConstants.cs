namespace UMappe.Services.Channel
{
    public static class SharedConstants
    {
        /// <summary>Names of the services of the channel server (the keys of its answer).</summary>
        public static class ServiceName
        {
            public const string Branding = "BRANDING";
        }
    }
}
