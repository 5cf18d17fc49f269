namespace UMappe.Services.Statistics
{
    public static class StatisticsConstants
    {
        /// <summary>Distribution types sent to the statistics and the LMS server.</summary>
        public const string DISTRIBUTION_TYPE_IOS_NEUTRAL = "iosNeutral";
        public const string DISTRIBUTION_TYPE_IOS_BLZ = "iosBranded";
        public const string DISTRIBUTION_TYPE_ANDROID_NEUTRAL = "andNeutral";
        public const string DISTRIBUTION_TYPE_ANDROID_BLZ = "andBranded";
    }
}
