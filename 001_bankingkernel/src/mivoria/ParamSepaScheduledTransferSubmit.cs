/*
 * Holds scheduled SEPA transfer submission parameters as JSON-mapped properties; only SafetyClass
 * reaches ToString.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaScheduledTransferSubmit : ParamBase
    {
        public ParamSepaScheduledTransferSubmit()
        {
            ClassName = "ParamSepaScheduledTransferSubmit";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

		/// <summary>
		/// Here the lead times are longs, not strings as in the debit parameters, so they default
		/// to 0 when absent and are not printed.
		/// </summary>
		[JsonProperty("minimumLeadTime")]
		public long MinimumLeadTime { get; set; }

		[JsonProperty("maximumLeadTime")]
		public long MaximumLeadTime { get; set; }

		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			if (SafetyClass != null && SafetyClass.Length > 0)
			    {
			    s += SafetyClass;
			    s += "   ";
			}
			return s;
		}
    }
}
