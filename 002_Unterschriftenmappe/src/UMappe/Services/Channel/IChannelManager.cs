using System.Threading.Tasks;

namespace UMappe.Services.Channel
{
    public interface IChannelManager
    {
        Task<bool> FetchBrandingData(string blz);
    }
}
