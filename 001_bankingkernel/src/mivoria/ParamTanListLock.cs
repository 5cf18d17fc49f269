using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// Transaction parameters for "Lock TAN list"
    /// </summary>
    public class ParamTanListLock : ParamBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public ParamTanListLock()
        {
            // ClassName holds this type's name as a literal string, so renaming the class does not
            // change it.
            ClassName = "ParamTanListLock";
        }

        /// <summary>
        /// SecurityClasstran trans_r830.htm
        /// </summary>
        [JsonProperty(PropertyName="safetyClass")]
        public string SafetyClass { get; set; }

        /// <summary>
        /// TAN list number required (Yes/No) tran_werte_verlangt_ja_nein.htm
        /// </summary>
        [JsonProperty(PropertyName="tanListNumberRequired")]
        public string TanListNumberRequired { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // TanListNumberRequired is a string, not a bool. Its Yes/No text is appended as
            // received when it is non-empty.
            string retval = "";
            retval += base.ToString() + "   ";
            if (SafetyClass != null && SafetyClass.Length > 0)
            {
                retval += SafetyClass + "   ";
            }
            if (TanListNumberRequired != null && TanListNumberRequired.Length > 0)
            {
                retval += TanListNumberRequired + "   ";
            }
            return retval;
        }
    }
}
