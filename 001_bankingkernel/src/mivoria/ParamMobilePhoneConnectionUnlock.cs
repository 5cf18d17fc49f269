using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Mobile phone connection unlock"
    /// </summary>
    public class ParamMobilePhoneConnectionUnlock : ParamBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamMobilePhoneConnectionUnlock()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "ParamMobilePhoneConnectionUnlock";
        }

        /// <summary>
        /// SecurityClasstran trans_r850.htm
        /// </summary>
        [JsonProperty(PropertyName="safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // SafetyClass is the only field of its own. When it is null or empty, the result is
            // the base text plus three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                retval += SafetyClass + "   ";
            }
            return retval;
        }
    }
}
