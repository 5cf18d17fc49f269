/*
 * Integer error codes for FKPException, grouped by range. Internal failures sit below one million,
 * with the hundred-thousands digit marking the area: 100_000 common, 300_000 network, 500_000
 * server and 800_000 client. Validation failures start at 1_000_000, and each code names a
 * required field. The class only holds constants and is never instantiated here.
 */
namespace UMappe.Services.FKP
{
    public class FKPExceptionCodes
    {
        #region interne Fehler
        /// <summary>
        /// Each *_COMMON value is the base of its range, and specific codes in that area are added
        /// above it, for example COMMON_ENCRYPTION_USERKEYS_FAILED at 100_010.
        /// </summary>
        public const int COMMON = 100_000;
        public const int COMMON_ENCRYPTION_USERKEYS_FAILED = 100_010;

        public const int NETWORK_COMMON = 300_000;
        
        public const int SERVER_COMMON = 500_000;
        /// <summary>
        /// Server codes put the server's status number in the last three digits, so status 401
        /// becomes 500_000 + 401 = 500_401; the 9xx entries follow the same pattern.
        /// </summary>
        public const int SERVER_STATUSCODE_401 = 500_401;
        public const int SERVER_STATUSCODE_901 = 500_901;
        public const int SERVER_STATUSCODE_902 = 500_902;
        public const int SERVER_STATUSCODE_910 = 500_910;

        public const int CLIENT_COMMON = 800_000;
        public const int CLIENT_ACTIVE_SESSION_REQUIRED = 800_100;
        public const int CLIENT_UNABLE_TO_HANDLE_SERVER_RESPONSE = 800_500;
        #endregion interne Fehler

        #region Validierungsfehler
        /// <summary>
        /// Thrown by the Validate overrides when the named value is null, empty or whitespace, as
        /// FKPAuftragGetAuftragDetailParameters does with AUFTRAGID and SEGMENTID. Most codes step
        /// by 5, but 030 to 032 are consecutive.
        /// </summary>
        public const int VALIDATION_BLZ_IS_REQUIRED = 1_000_010;
        public const int VALIDATION_BIC_IS_REQUIRED = 1_000_015;
        public const int VALIDATION_KUNDENID_IS_REQUIRED = 1_000_020;
        public const int VALIDATION_TEILNEHMERID_IS_REQUIRED = 1_000_025;
        public const int VALIDATION_PUSHTOKEN_IS_REQUIRED = 1_000_030;
        public const int VALIDATION_PUSHAKTIV_IS_REQUIRED = 1_000_031;
        public const int VALIDATION_OS_IS_REQUIRED = 1_000_032;
        public const int VALIDATION_AUFTRAGID_IS_REQUIRED = 1_000_035;
        public const int VALIDATION_SEGMENTID_IS_REQUIRED = 1_000_040;
        public const int VALIDATION_FILTER_IS_REQUIRED = 1_000_045;
        public const int VALIDATION_SIGNATUR_IS_REQUIRED = 1_000_050;
        public const int VALIDATION_AUFTRAGHASH_IS_REQUIRED = 1_000_055;
        public const int VALIDATION_USERID_IS_REQUIRED = 1_000_060;
        public const int VALIDATION_PASSWORD_IS_REQUIRED = 1_000_065;
        public const int VALIDATION_KARTENSERIENNUMMER_IS_REQUIRED = 1_000_070;
        public const int VALIDATION_PRIVATEUSERSIGNATUREKEY_IS_REQUIRED = 1_000_075;
        public const int VALIDATION_PRIVATEUSERENCRYPTIONKEY_IS_REQUIRED = 1_000_080;
        public const int VALIDATION_PRIVATEUSERAUTHENTICATIONKEY_IS_REQUIRED = 1_000_085;
        public const int VALIDATION_PUBLICBANKAUTHENTICATIONKEY_IS_REQUIRED = 1_000_090;
        public const int VALIDATION_PUBLICBANKENCRYPTIONKEY_IS_REQUIRED = 1_000_095;
        public const int VALIDATION_ONETIMEPWD_IS_REQUIRED = 1_000_100;
        public const int VALIDATION_SIGNATURSTATUS_IS_REQUIRED = 1_000_105;
        public const int VALIDATION_LOGINBLZ_IS_REQUIRED = 1_000_110;
        #endregion Validierungsfehler
    }
}
