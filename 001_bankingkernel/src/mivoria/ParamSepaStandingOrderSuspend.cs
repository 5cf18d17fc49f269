/*
 * Holds the parameters for suspending SEPA standing orders, bound to JSON keys by Newtonsoft
 * attributes. ToString shows only SafetyClass, so the counts, lead times and permission flags
 * never appear in its output.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamSepaStandingOrderSuspend : ParamBase
    {
        public ParamSepaStandingOrderSuspend()
        {
            ClassName = "ParamSepaStandingOrderSuspend";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

		/// <summary>
		/// The four long fields default to 0 and both flags to false when the JSON omits them,
		/// which cannot be told apart from an explicit zero or false.
		/// </summary>
		[JsonProperty("numberOfScheduledSuspensions")]
		public long NumberOfScheduledSuspensions { get; set; }

		[JsonProperty("minimumLeadTime")]
		public long MinimumLeadTime { get; set; }

		[JsonProperty("maximumLeadTime")]
		public long MaximumLeadTime { get; set; }

		[JsonProperty("suspensionInput")]
		public long SuspensionInput { get; set; }

		[JsonProperty("suspensionIsPermittedAnnually")]
		public bool SuspensionIsPermittedAnnually { get; set; }

		[JsonProperty("deviatingAmountAllowed")]
		public bool DeviatingAmountAllowed { get; set; }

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
