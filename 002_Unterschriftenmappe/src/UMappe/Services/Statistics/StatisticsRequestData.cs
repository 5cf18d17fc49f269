namespace UMappe.Services.Statistics
{
    /// <summary>Body of the anonymous usage statistics request.</summary>
    public class StatisticsRequestData
    {
        public string productShortName;
        public string uid;
        public string licenseKey;
        public string branding;
        public string clientOsVersion;
        public string distribution;
    }

    /// <summary>Body of the user satisfaction (app rating) request.</summary>
    public class SurveyRequestData
    {
        public string timestamp;
        public int rating;
        public string feedback;
        public string product;
        public string rated_task;
        public string visitid;
    }
}
