namespace UMappe.Services.EbicsTransaction
{
    /// <summary>
    /// What an EBICS transaction does: an EBICS order type, or a job of the app that is done by one (see <see cref="EbicsTransactionModeExtensions.ToOrderMode"/>).
    /// </summary>
    public enum EbicsTransactionMode
    {
        HIA,
        HEV,
        SPR,
        PUB,
        HVZ,
        HPB,
        HCA,
        INI,
        HVT,
        HVS,
        HVE,
        VSZ,
        VSS,
        VEUB,
        VEUB_3,
        SignOrder,
        SignOrderHash,
        CancelOrder,
        MultiHVS,
        MultiHVE,
        InitialiseUser,
        SendDebitOrCreditNote,
        DownloadOrderInfos,
        DownloadAllOrderStatementsOfAccount
    }

    /// <summary>
    /// Transfer of an order: N = download (bank technical authentication), O = upload of user keys without signature.
    /// </summary>
    public enum TransferType
    {
        N,
        O
    }

    /// <summary>
    /// Key the kernel asks for in a callback (TransactionPhaseReturnCode = the kernel's callback id of the key data).
    /// </summary>
    public enum CallbackKeytype
    {
        Undefined = 0,
        PrivateUserCryptKey = 4210,
        PrivateUserAuthKey = 4211,
        PrivateUserSignKey = 4212,
        PublicBankCryptKey = 4213,
        PublicBankAuthKey = 4214
    }

    public static class EbicsTransactionModeExtensions
    {
        /// <summary>
        /// The EBICS order of a mode: a job of the app is done by the order whose result completes it.
        /// </summary>
        public static EbicsTransactionMode ToOrderMode(this EbicsTransactionMode mode)
        {
            switch (mode)
            {
                case EbicsTransactionMode.InitialiseUser:
                    return EbicsTransactionMode.HPB;
                case EbicsTransactionMode.DownloadAllOrderStatementsOfAccount:
                    return EbicsTransactionMode.HVZ;
                case EbicsTransactionMode.DownloadOrderInfos:
                    return EbicsTransactionMode.HVT;
                case EbicsTransactionMode.SendDebitOrCreditNote:
                    return EbicsTransactionMode.INI;
                case EbicsTransactionMode.SignOrder:
                case EbicsTransactionMode.MultiHVE:
                case EbicsTransactionMode.VEUB:
                case EbicsTransactionMode.VEUB_3:
                    return EbicsTransactionMode.HVE;
                case EbicsTransactionMode.CancelOrder:
                case EbicsTransactionMode.MultiHVS:
                    return EbicsTransactionMode.HVS;
                default:
                    return mode;
            }
        }

        /// <summary>
        /// The EBICS order type of a mode.
        /// </summary>
        public static string ToEBICSIdentifier(this EbicsTransactionMode mode)
        {
            return mode.ToOrderMode().ToString();
        }

        /// <summary>
        /// The EBICS order attribute of a transfer type.
        /// </summary>
        public static string ToEBICSIdentifier(this TransferType transferType)
        {
            return transferType == TransferType.N ? "DZHNN" : "DZNNN";
        }
    }
}
