using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Instruction for production of debit card"
    /// </summary>
    public class ParamDigitalCardInitiate : ParamBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamDigitalCardInitiate()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "ParamDigitalCardInitiate";
        }

        /// <summary>
        /// SecurityClasstran trans_r950_1.htm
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
