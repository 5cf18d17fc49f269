using System.Collections.Generic;
using System.Threading.Tasks;
using UMappe.Entities;

namespace UMappe.Services.EbicsTransaction
{
    /// <summary>
    /// EBICS transactions of the accounts, run by the banking kernel.
    /// </summary>
    public interface IEbicsTransactionManager
    {
        string LastError { get; }
        Task<List<string>> GetSupportedEBICSVersions(string blz, string url, string hostId);
        Task<bool> SendPublicUserAuthCryptKeys(AccountEntity account);
        Task<bool> SendPublicUserSignKey(AccountEntity account);
        Task<bool> FetchPublicBankKeys(string authPassword);
        Task<bool> FetchPublicBankKeys(AccountEntity account, string authPassword);
        Task<List<BankOrderEntity>> ObtainOrders(string authPassword);
        Task<List<BankOrderInfoEntity>> ObtainOrderInfos(BankOrderEntity bankOrder, string authPassword);
        Task<bool> SignOrder(BankOrderEntity bankOrder, string authPassword, string signPassword);
        Task<bool> SignOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword);
        Task<bool> CancelOrder(BankOrderEntity bankOrder, string authPassword, string signPassword);
        Task<bool> CancelOrders(List<BankOrderEntity> bankOrders, string authPassword, string signPassword);
        Task<string> GetSignedOrderHashForBankOrder(BankOrderEntity bankOrder, string authPassword, string signPassword, bool sign);
        Task<bool> DisableAccount(AccountEntity account, string authPassword, string signPassword);
        Task<bool> ChangeAuthCryptKeysForAccount(AccountEntity account, string authPassword, string signPassword);
        Task<bool> ChangeSignKeyForAccount(AccountEntity account, string authPassword, string signPassword);
    }
}
