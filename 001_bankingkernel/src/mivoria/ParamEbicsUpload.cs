/*
 * Holds the single SafetyClass parameter for EBICS uploads as JSON; ToString appends it, followed
 * by three spaces, only when it is non-null and non-empty.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamEbicsUpload : ParamBase
    {
        public ParamEbicsUpload()
        {
            ClassName = "ParamEbicsUpload";
        }

		[JsonProperty("safetyClass")]
		public String SafetyClass { get; set; }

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
