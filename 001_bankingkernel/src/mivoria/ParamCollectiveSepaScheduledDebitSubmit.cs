/*
 * Holds parameters for submitting collective scheduled SEPA debits, bound to JSON through
 * Newtonsoft's JsonProperty names. ToString prints only the string-typed settings after the base
 * text. The format list, the count, the flags and the numeric lead times are left out.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCollectiveSepaScheduledDebitSubmit : ParamBase
    {
		/// <summary>
		/// Initialized empty, so an object deserialized without this key holds an empty list.
		/// </summary>
		[JsonProperty("supportedSepaDataFormats")]
		public List<String> SupportedSepaDataFormats { set; get; } = new List<String>();

        public ParamCollectiveSepaScheduledDebitSubmit()
        {
            ClassName = "ParamCollectiveSepaScheduledDebitSubmit";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

		[JsonProperty("minNumberOfDirectDebitTransferTransactionInformation")]
		public long MinNumberOfDirectDebitTransferTransactionInformation { get; set; }

		[JsonProperty("totalAmountFieldNeeded")]
		public bool TotalAmountFieldNeeded { get; set; }

		[JsonProperty("singleBookingAllowed")]
		public bool SingleBookingAllowed { get; set; }

		/// <summary>
		/// The four numeric lead times are longs that default to 0 when absent, so 0 can mean
		/// either a missing value or a real zero. They sit beside the string MinimumLeadTime and
		/// MaximumLeadTime, which ToString prints instead.
		/// </summary>
		[JsonProperty("minimumLeadTimeFnalRcur")]
		public long MinimumLeadTimeFnalRcur { get; set; }

		[JsonProperty("maximumLeadTimeFnalRcur")]
		public long MaximumLeadTimeFnalRcur { get; set; }

		[JsonProperty("minimumLeadTimeFrstOoff")]
		public long MinimumLeadTimeFrstOoff { get; set; }

		[JsonProperty("maximumLeadTimeFrstOoff")]
		public long MaximumLeadTimeFrstOoff { get; set; }

		[JsonProperty("minimumLeadTime")]
		public String MinimumLeadTime { get; set; }

		[JsonProperty("maximumLeadTime")]
		public String MaximumLeadTime { get; set; }

		[JsonProperty("allowedPurposeCodes")]
		public String AllowedPurposeCodes { get; set; }

		/// <summary>
		/// Each printed value is followed by three spaces; for example, SafetyClass "A" alone gives
		/// base + "   A   ".
		/// </summary>
		public override String ToString()
		{
			String s = base.ToString();
			s += "   ";
			if (SafetyClass != null && SafetyClass.Length > 0)
			    {
			    s += SafetyClass;
			    s += "   ";
			}
			if (MinimumLeadTime != null && MinimumLeadTime.Length > 0)
			    {
			    s += MinimumLeadTime;
			    s += "   ";
			}
			if (MaximumLeadTime != null && MaximumLeadTime.Length > 0)
			    {
			    s += MaximumLeadTime;
			    s += "   ";
			}
			if (AllowedPurposeCodes != null && AllowedPurposeCodes.Length > 0)
			    {
			    s += AllowedPurposeCodes;
			    s += "   ";
			}
			return s;
		}
    }
}
