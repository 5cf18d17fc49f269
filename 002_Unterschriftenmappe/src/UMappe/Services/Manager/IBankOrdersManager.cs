using System.Collections.Generic;
using System.Threading.Tasks;
using UMappe.Entities;

namespace UMappe.Services.Manager
{
    /// <summary>
    /// Fetches the bank orders of all accounts (EBICS and FKP).
    /// </summary>
    public interface IBankOrdersManager
    {
        string LastFKPErrors { get; }
        Task<List<BankOrderEntity>> FetchBankOrders(bool onlyMarked = false, bool onlyFKP = false);
        Task<List<BankOrderInfoEntity>> FetchBankOrderInfos(BankOrderEntity order);
        Task<int> CheckForNewOrdersInPushService();
    }
}
