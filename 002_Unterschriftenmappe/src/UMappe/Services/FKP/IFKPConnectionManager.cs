using System.Threading.Tasks;
using UMappe.Services.FKP.Models;

namespace UMappe.Services.FKP
{
    /// <summary>
    /// Services of the company customer portal (FKP).
    /// </summary>
    public interface IFKPConnectionManager
    {
        Task<T> CreateBaseParametersWithDefaultValuesAsync<T>() where T : FKPServiceRequestParametersBase, new();
        Task<FKPLoginResult> LoginAsync(FKPLoginParameters parameters);
        Task<FKPUrlAbfragenResult> UrlAbfragenAsync(FKPUrlAbfragenParameters parameters);
        Task<FKPSchluesselEinliefernResult> SchluesselEinliefernAsync(FKPSchluesselEinliefernParameters parameters);
        Task<FKPPushKonfigurationEinliefernResult> PushKonfigurationEinliefernAsync(FKPPushKonfigurationEinliefernParameters parameters);
        Task<FKPSchluesselEinliefernBankResult> SchluesselEinliefernBankAsync(FKPSchluesselEinliefernBankParameters parameters);
        Task<FKPSchluesselSperrenResult> SchluesselSperrenAsync(FKPSchluesselSperrenParameters parameters);
        Task<FKPAuftragGetAuftragDetailResult> AuftragGetAuftragDetailAsync(FKPAuftragGetAuftragDetailParameters parameters);
        Task<FKPAuftragGetZuUnterschreibenResult> AuftragGetZuUnterschreibenAsync(FKPAuftragGetZuUnterschreibenParameters parameters);
        Task<FKPAuftragUnterschriftEinreichenResult> AuftragUnterschriftEinreichenAsync(FKPAuftragUnterschriftEinreichenParameters parameters);
    }
}
