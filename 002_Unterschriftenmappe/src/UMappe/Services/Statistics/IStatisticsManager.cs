using System.Threading.Tasks;

namespace UMappe.Services.Statistics
{
    public interface IStatisticsManager
    {
        Task<bool> ExecuteStatisticsRequest();
        Task<bool> ExecuteSurveyRequest(string timpstamp, int rating, string feedback, string ratedTask, string visitid);
    }
}
