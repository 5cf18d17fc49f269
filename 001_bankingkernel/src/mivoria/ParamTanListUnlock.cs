/*
 * Parameters for unlocking a TAN list: a safety class and a list-number-required value, both held
 * as strings under their JSON names.
 */
using System;
using Newtonsoft.Json;

namespace mivoria
{
    public class ParamTanListUnlock : ParamBase
    {
        public ParamTanListUnlock() : base()
        {
            ClassName = "ParamTanListUnlock";
        }

        [JsonProperty("safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// This is a string rather than a bool, so ToString prints it whenever it is not null or
        /// empty.
        /// </summary>
        [JsonProperty("tanListNumberRequired")]
        public string TanListNumberRequired { get; set; }

        public override String ToString()
        {
            String s = base.ToString();
            s += "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                s += SafetyClass.ToString();
                s += "   ";
            }
            if (TanListNumberRequired != null && TanListNumberRequired.Length > 0)
            {
                s += TanListNumberRequired.ToString();
                s += "   ";
            }
            return s;
        }
    }
}
