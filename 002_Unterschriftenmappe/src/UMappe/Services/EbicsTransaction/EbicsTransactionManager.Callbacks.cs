/*
 * Answers key-request callbacks by finding the account linked to the callback's task and passing
 * it the matching key. ShowCallbackDialog relies on _taskResultToAccountLink already holding an
 * entry for the callback's TaskId; without one it returns -1.
 */
using mivoria;
using pelratix;
using UMappe.Entities;
using UMappe.Extensions;
using UMappe.Models;
using UMappe.Services.XML;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
    {
        #region Implementation of IClientCFConnector

        /// <summary>
        /// Returns -1 when the callback, the task-to-account map or the account is missing, and 1
        /// otherwise, including for key types that no case handles.
        /// </summary>
        int mivoria.IClientCFConnector.ShowCallbackDialog(CFCallbackData callbackData)
        {
            if (callbackData == null)
            {
                return -1;
            }

            CallbackKeytype keyType = ExtractTransactionPhaseReturnCode(callbackData);

            if (_taskResultToAccountLink == null)
            {
                return -1;
            }

            // TryGetValue leaves account null when TaskId has no entry, and the next check turns
            // that into -1.
            _taskResultToAccountLink.TryGetValue(callbackData.TaskId, out var account);

            if (account == null)
            {
                return -1;
            }

            // Each recognised key type picks the account key of the same role; any other type
            // falls through to default, so no key is set.
            switch (keyType)
            {
                case CallbackKeytype.PrivateUserAuthKey:
                    SetSignaturePubKey(callbackData, account.GetKey(KeyType.PrivateUserAuthenticationKey));
                    break;
                case CallbackKeytype.PublicBankAuthKey:
                    SetSignaturePubKey(callbackData, account.GetKey(KeyType.PublicBankAuthenticationKey));
                    break;
                case CallbackKeytype.PublicBankCryptKey:
                    SetSignaturePubKey(callbackData, account.GetKey(KeyType.PublicBankEncryptionKey));
                    break;
                case CallbackKeytype.PrivateUserCryptKey:
                    SetSignaturePubKey(callbackData, account.GetKey(KeyType.PrivateUserEncryptionKey));
                    break;
                case CallbackKeytype.PrivateUserSignKey:
                    SetSignaturePubKey(callbackData, account.GetKey(KeyType.PrivateUserSignatureKey));
                    break;
                default:
                    break;
            }

            return 1;
        }

        void mivoria.IClientCFConnector.AddTransmissionProtocolEntry(TransmissionProtocolEntryDto transmissionProtocolEntry)
        {
        }

        #endregion

    }
}
