/*
 * A task request for registering a mobile phone connection for a TAN medium. The constructor fills
 * the phone number, medium name and medium class, while the SMS debit account and the contact flag
 * are set afterwards through properties. ToString writes the set string and account values in
 * declaration order.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class TaskMobilePhoneConnectionRegister : TaskKernel
    {
        public TaskMobilePhoneConnectionRegister()
        {
            this.ClassName = "TaskMobilePhoneConnectionRegister";
        }
        /// <summary>
        /// Arguments are stored as given with no check, so null or empty strings pass through and
        /// are later skipped by ToString.
        /// </summary>
        public TaskMobilePhoneConnectionRegister( AccessDto access, string mobilePhoneNumber, string tanMediaName, string tanMediaClass )
        {
            this.ClassName = "TaskMobilePhoneConnectionRegister";
            this.Access = access;
            this.MobilePhoneNumber = mobilePhoneNumber;
            this.TanMediaName = tanMediaName;
            this.TanMediaClass = tanMediaClass;
        }

        /// <summary>
        /// "mobilePhoneNumber"
        /// </summary>
        [JsonProperty("mobilePhoneNumber")]
        public string MobilePhoneNumber { get; set; }

        /// <summary>
        /// "tanMediaName"
        /// </summary>
        [JsonProperty("tanMediaName")]
        public string TanMediaName { get; set; }

        /// <summary>
        /// "smsDebitAccount"
        /// </summary>
        [JsonProperty("smsDebitAccount")]
        public AccountDto SmsDebitAccount { get; set; }

        /// <summary>
        /// "contactAllowed"
        /// </summary>
        [JsonProperty("contactAllowed")]
        public bool ContactAllowed { get; set; }

        /// <summary>
        /// "tanMediaClass"
        /// </summary>
        [JsonProperty("tanMediaClass")]
        public string TanMediaClass { get; set; }

        /// <summary>
        /// Order is number, medium name, debit account, medium class, each followed by three
        /// spaces; ContactAllowed is never written. With an empty phone number the text starts at
        /// the medium name.
        /// </summary>
        public override string ToString()
        {
            string s = base.ToString();
            s += "   ";
            if ( null != MobilePhoneNumber  &&  0 < MobilePhoneNumber.Length ) { s += MobilePhoneNumber.ToString();  s += "   "; }
            if ( null != TanMediaName  &&  0 < TanMediaName.Length ) { s += TanMediaName.ToString();  s += "   "; }
            if ( null != SmsDebitAccount ) { s += SmsDebitAccount.ToString();  s += "   "; }
            if ( null != TanMediaClass  &&  0 < TanMediaClass.Length ) { s += TanMediaClass.ToString();  s += "   "; }
            return s;
        }
    }
}
