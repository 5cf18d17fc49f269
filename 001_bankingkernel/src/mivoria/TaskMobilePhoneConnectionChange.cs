/*
 * Describes a request to change the mobile phone connection of a TAN medium. The medium is named
 * by old and new names and a class, with the new number, an account for SMS charges and a contact
 * flag. The constructor fills only Access and the three TAN medium fields, leaving
 * MobilePhoneNumber and SmsDebitAccount null and ContactAllowed false until set. ToString lists
 * the set strings and the account in declaration order.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    /**
     * <summary>Die Mobilfunkverbindung eines TAN-Mediums ändern</summary>
     * <remarks>Class to implement Member variable with a JSON bean compatible format.</remarks>
     */
    public class TaskMobilePhoneConnectionChange : TaskKernel
    {
        public TaskMobilePhoneConnectionChange()
        {
            ClassName = "TaskMobilePhoneConnectionChange";
        }
        /**
         * <summary>Constructor for requested variables</summary>
         */
        public TaskMobilePhoneConnectionChange(AccessDto access, string tanMediaNameOld, string tanMediaNameNew, string tanMediaClass)
        {
            ClassName = "TaskMobilePhoneConnectionChange";
            Access = access;
            // The old and new names are separate strings that nothing here compares, so they may
            // be equal or empty.
            TanMediaNameOld = tanMediaNameOld;
            TanMediaNameNew = tanMediaNameNew;
            TanMediaClass = tanMediaClass;
        }
        [JsonProperty("mobilePhoneNumber")] public string MobilePhoneNumber { get; set; }
        [JsonProperty("tanMediaNameOld")] public string TanMediaNameOld { get; set; }
        [JsonProperty("tanMediaNameNew")] public string TanMediaNameNew { get; set; }
        [JsonProperty("smsDebitAccount")] public AccountDto SmsDebitAccount { get; set; }
        /// <summary>
        /// ContactAllowed is a plain bool: when the key is missing from the JSON it reads as false,
        /// and ToString never shows it.
        /// </summary>
        [JsonProperty("contactAllowed")] public bool ContactAllowed { get; set; }
        [JsonProperty("tanMediaClass")] public string TanMediaClass { get; set; }

        public override String ToString()
        {
            String r = base.ToString();
            r += "   ";
            if (MobilePhoneNumber != null && MobilePhoneNumber.Length > 0) { r += MobilePhoneNumber.ToString(); r += "   "; }
            if (TanMediaNameOld != null && TanMediaNameOld.Length > 0) { r += TanMediaNameOld.ToString(); r += "   "; }
            if (TanMediaNameNew != null && TanMediaNameNew.Length > 0) { r += TanMediaNameNew.ToString(); r += "   "; }
            if (SmsDebitAccount != null) { r += SmsDebitAccount.ToString(); r += "   "; }
            if (TanMediaClass != null && TanMediaClass.Length > 0) { r += TanMediaClass.ToString(); r += "   "; }
            return r;
        }

    }
}
