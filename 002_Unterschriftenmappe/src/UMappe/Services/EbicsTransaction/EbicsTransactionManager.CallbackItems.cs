/*
 * Writes a key's bytes as Base64 into the callback item named ebicsSignaturePubKey, and implements
 * the connector callbacks, of which only error handling acts.
 */
using System.Linq;

using UMappe.Models;

namespace UMappe.Services.EbicsTransaction
{
    public partial class EbicsTransactionManager : IEbicsTransactionManager, mivoria.IClientCFConnector
    {
        private static mivoria.CallbackItem GetCallbackItemByName(mivoria.CFCallbackData cfCallbackData)
        {
            // The name match is exact and case-sensitive; the result is null when the data, its
            // vector or a matching item is missing.
            var item = cfCallbackData?.CallbackItemVector?.FirstOrDefault(var => var.Name == "ebicsSignaturePubKey");
            return item;
        }

        private static void SetSignaturePubKey(mivoria.CFCallbackData cfCallbackData, Key key)
        {
            // A null key or one with no bytes leaves the item's value unchanged.
            if (key == null || key.Data.Length == 0)
                return;

            var item = GetCallbackItemByName(cfCallbackData);
            item.Value = System.Convert.ToBase64String(key.Data);
        }

        #region pelratix.IClientCFConnector Implementation
        void mivoria.IClientCFConnector.SetStatusText(string statusText)
        {
        }

        void mivoria.IClientCFConnector.AddProtocolEntry(string content)
        {
        }

        void mivoria.IClientCFConnector.HandleErrors(mivoria.CFConnectorErrors connectorErrors)
        {
            // Each error text gets a trailing newline, so texts from repeated calls pile up one
            // per line in LastError.
            var errorDtos = connectorErrors?.ErrorDtos;
            if (errorDtos != null)
                foreach (mivoria.ErrorDto err in connectorErrors.ErrorDtos)
                    LastError += err.ErrorFreeText + "\n";
        }
        #endregion
    }
}
