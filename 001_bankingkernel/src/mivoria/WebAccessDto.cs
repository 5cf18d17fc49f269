/*
 * Describes bank access through a service that supports the HBCI standard, built on AccessDto. It
 * holds a script name and version, bank code, BIC, login name, customer number, seven Int64 mode
 * and identifier codes, and a TAN process name. The large constructor takes every member except
 * TanProcessName, which stays null until it is set. Newtonsoft.Json maps each property to the key
 * in its attribute, and ToString appends the non-empty strings after the AccessDto text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Der Zugang zur Bank über einen Dienst, der den HBCI-Standard unterstützt</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class WebAccessDto : AccessDto
    {
        public WebAccessDto()
        {
            ClassName = "WebAccessDto";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public WebAccessDto(string transactionScript, string scriptVersion, string bankCodeNumber, string bic, string loginName, string customerNumber, Int64 securityMedia, Int64 securityMode, Int64 pinTanMode, Int64 version, Int64 rzId, Int64 countryCode, Int64 commService)
        {
            // This constructor does not chain to the parameterless one, so it sets ClassName
            // itself. It stores the arguments in declaration order, skipping TanProcessName, and
            // validates none of them.
            ClassName = "WebAccessDto";
            TransactionScript = transactionScript;
            ScriptVersion = scriptVersion;
            BankCodeNumber = bankCodeNumber;
            Bic = bic;
            LoginName = loginName;
            CustomerNumber = customerNumber;
            SecurityMedia = securityMedia;
            SecurityMode = securityMode;
            PinTanMode = pinTanMode;
            Version = version;
            RzId = rzId;
            CountryCode = countryCode;
            CommService = commService;
        }
        [JsonProperty("transactionScript")] public string TransactionScript { get; set; }
        [JsonProperty("scriptVersion")] public string ScriptVersion { get; set; }
        [JsonProperty("bankCodeNumber")] public string BankCodeNumber { get; set; }
        [JsonProperty("bic")] public string Bic { get; set; }
        [JsonProperty("loginName")] public string LoginName { get; set; }
        [JsonProperty("customerNumber")] public string CustomerNumber { get; set; }
        /// <summary>
        /// The seven Int64 codes default to 0 when their JSON key is missing. ToString never writes
        /// them, so its text alone cannot show which modes were used.
        /// </summary>
        [JsonProperty("securityMedia")] public Int64 SecurityMedia { get; set; }
        [JsonProperty("securityMode")] public Int64 SecurityMode { get; set; }
        [JsonProperty("pinTanMode")] public Int64 PinTanMode { get; set; }
        [JsonProperty("tanProcessName")] public string TanProcessName { get; set; }
        [JsonProperty("version")] public Int64 Version { get; set; }
        [JsonProperty("rzId")] public Int64 RzId { get; set; }
        [JsonProperty("countryCode")] public Int64 CountryCode { get; set; }
        [JsonProperty("commService")] public Int64 CommService { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            // The seven string members are each checked for null and empty. LoginName and
            // CustomerNumber are among them, so both appear as plain text in the result.
            if (TransactionScript != null && TransactionScript.Length > 0) { r += TransactionScript.ToString(); r += "   "; }
            if (ScriptVersion != null && ScriptVersion.Length > 0) { r += ScriptVersion.ToString(); r += "   "; }
            if (BankCodeNumber != null && BankCodeNumber.Length > 0) { r += BankCodeNumber.ToString(); r += "   "; }
            if (Bic != null && Bic.Length > 0) { r += Bic.ToString(); r += "   "; }
            if (LoginName != null && LoginName.Length > 0) { r += LoginName.ToString(); r += "   "; }
            if (CustomerNumber != null && CustomerNumber.Length > 0) { r += CustomerNumber.ToString(); r += "   "; }
            if (TanProcessName != null && TanProcessName.Length > 0) { r += TanProcessName.ToString(); r += "   "; }
            return r;
        }

    }
}
