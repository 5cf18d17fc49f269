/*
 * Holds credit card statement parameters as a JSON-mapped ParamBase object: a safety class, two
 * flags and a billing format code.
 */
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCreditCardStatement : ParamBase
    {
        public ParamCreditCardStatement()
        {
            ClassName = "ParamCreditCardStatement";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// Both flags are false when their keys are absent, and ToString leaves them out.
        /// </summary>
        [JsonProperty("confirmationRequired")]
        public bool ConfirmationRequired { get; set; }

        [JsonProperty("inputNumberOfEntriesAllowed")]
        public bool InputNumberOfEntriesAllowed { get; set; }

        [JsonProperty("creditCardBillingFormat")]
        public string CreditCardBillingFormat { get; set; }

        /// <summary>
        /// Appends SafetyClass and then CreditCardBillingFormat, each only when non-empty. With
        /// SafetyClass "" and format "F", the result is the base text followed by "   F   ".
        /// </summary>
        public override string ToString()
        {
            string result = base.ToString();
            result += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                result += SafetyClass;
                result += "   ";
            }

            if (CreditCardBillingFormat != null && CreditCardBillingFormat.Length > 0)
            {
                result += CreditCardBillingFormat;
                result += "   ";
            }
            return result;
        }
    }
}
