using System.Collections.Generic;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Models;

namespace UMappe.Services.EbicsTransaction
{
    /// <summary>
    /// The state the parts of the manager share: one completion source per EBICS order, the derived password keys and
    /// the new keys of a running key change.
    /// </summary>
    public partial class EbicsTransactionManager
    {
        private TaskCompletionSource<bool> iniRequestCompletionSource;
        private TaskCompletionSource<bool> hpbRequestCompletionSource;
        private TaskCompletionSource<List<BankOrderEntity>> hvzRequestCompletionSource;
        private TaskCompletionSource<List<BankOrderInfoEntity>> hvtResponseCompletionSource;
        private TaskCompletionSource<bool> sprRequestCompletionSource;
        private TaskCompletionSource<bool> hcaRequestCompletionSource;
        private TaskCompletionSource<bool> pubRequestCompletionSource;
        private TaskCompletionSource<bool> hveSignatureRequestCompletionSource;
        private TaskCompletionSource<string> hveSignatureTresholdAmountInSmallestCurrencyUnitRequestCompletionSource;

        /// <summary>Derived authentication and signature password keys of a running key change.</summary>
        private DerivedKey authenticationPasswordKey;
        private DerivedKey signaturePasswordKey;

        private Key newHcaAuthenticationKey;
        private Key newHcaEncryptionKey;
        private Key newPubUserSignatureKey;

        /// <summary>
        /// Signs (or cancels) the orders one after the other.
        /// </summary>
        private async Task<bool> Sign(List<BankOrderEntity> bankOrders, string authPassword, string signPassword, bool sign)
        {
            bool success = bankOrders != null && bankOrders.Count > 0;
            foreach (BankOrderEntity bankOrder in bankOrders ?? new List<BankOrderEntity>())
            {
                success &= await Sign(bankOrder, authPassword, signPassword, sign);
            }
            return success;
        }
    }
}
