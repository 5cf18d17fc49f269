/*
 * Holds parameter limits for collective foreign transfers as JSON-mapped properties; ToString adds
 * only SafetyClass, when it is non-empty, to the base text.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamCollectiveForeignTransfer : ParamBase
    {
        public ParamCollectiveForeignTransfer()
        {
            ClassName = "ParamCollectiveForeignTransfer";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

		/// <summary>
		/// A long that stays 0 when the JSON omits it, and it is not printed.
		/// </summary>
		[JsonProperty("maxNumberOfTsatz")]
		public long MaxNumberOfTsatz { get; set; }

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
