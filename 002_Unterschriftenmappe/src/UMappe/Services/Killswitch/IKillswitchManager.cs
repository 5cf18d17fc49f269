using System.Threading.Tasks;

namespace UMappe.Services.Killswitch
{
    public interface IKillswitchManager
    {
        Task<bool> ExecuteKillswitchRequest();
    }
}
