using mivoria;
using pelratix;
using UMappe.DataAccess;
using UMappe.Entities;
using UMappe.Extensions;
using UMappe.Models;
using UMappe.Services.XML;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, IClientCFConnector
    {
        #region Implementation of IClientCFConnector

        int mivoria.IClientCFConnector.ShowCallbackDialog(CFCallbackData callbackData)
        {
            if (callbackData == null)
            {
                return -1;
            }

            CallbackKeytype keyType = CheckCallback(callbackData);

            if (m_Accounts == null)
            {
                return -1;
            }

            m_Accounts.TryGetValue(callbackData.TaskId, out var account);

            if (account == null)
            {
                return -1;
            }

            switch (keyType)
            {
                case CallbackKeytype.PrivateUserAuthKey:
                    CallbackData(callbackData, account.GetKey(KeyType.PrivateUserAuthenticationKey));
                    break;
                case CallbackKeytype.PublicBankAuthKey:
                    CallbackData(callbackData, account.GetKey(KeyType.PublicBankAuthenticationKey));
                    break;
                case CallbackKeytype.PublicBankCryptKey:
                    CallbackData(callbackData, account.GetKey(KeyType.PublicBankEncryptionKey));
                    break;
                case CallbackKeytype.PrivateUserCryptKey:
                    CallbackData(callbackData, account.GetKey(KeyType.PrivateUserEncryptionKey));
                    break;
                case CallbackKeytype.PrivateUserSignKey:
                    CallbackData(callbackData, account.GetKey(KeyType.PrivateUserSignatureKey));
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
