/*
 * Carries depot funds overview parameters mapped to JSON keys; ToString appends only a non-empty
 * SafetyClass to the base text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamDepotFundsOverview : ParamBase
    {
        public ParamDepotFundsOverview()
        {
            ClassName = "ParamDepotFundsOverview";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

		[JsonProperty("inputNumberOfEntriesAllowed")]
		public bool InputNumberOfEntriesAllowed { get; set; }

		/// <summary>
		/// The property binds to the key "alowedAccountsWithoutInventory" as spelled here, so JSON
		/// that uses any other spelling leaves it false.
		/// </summary>
		[JsonProperty("alowedAccountsWithoutInventory")]
		public bool AlowedAccountsWithoutInventory { get; set; }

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
