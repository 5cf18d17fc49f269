/*
 * Describes a response as nested data contracts: LMSResponseData holds scalar fields, a Hotline,
 * an LMSKillswitch and a list of strings, each filled from the JSON key named in its DataMember
 * attribute.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace UMappe.Services.LMS
{
    
    [DataContract]
    public class Hotline
    {
        [DataMember(Name = "phone")]
        public string phone;

        [DataMember(Name = "hoText")]
        public string hoText;

        [DataMember(Name = "text")]
        public string text;

        /// <summary>
        /// A missing contactFormAllowed key leaves false, which looks the same as an explicit
        /// false.
        /// </summary>
        [DataMember(Name = "contactFormAllowed")]
        public bool contactFormAllowed;

        [DataMember(Name = "supportedProduct")]
        public string supportedProduct;

        [DataMember(Name = "ben")]
        public string ben;
    }

    [DataContract]
    public class LMSKillswitch
    {
        [DataMember(Name = "action")]
        public int action;

        /// <summary>
        /// The JSON key read is the literal expDuraton, so renaming the field leaves the mapping
        /// intact.
        /// </summary>
        [DataMember(Name = "expDuraton")]
        public string expDuraton;

        [DataMember(Name = "text")]
        public string text;
    }

    [DataContract]
    public class LMSResponseData
    {
        /// <summary>
        /// state and action are ints, so an absent key reads as 0 rather than null.
        /// </summary>
        [DataMember(Name = "state")]
        public int state;

        [DataMember(Name = "licenseKey")]
        public string licenseKey;

        [DataMember(Name = "nextRequest")]
        public string nextRequest;

        [DataMember(Name = "hotline")]
        public Hotline hotline;

        [DataMember(Name = "killswitch")]
        public LMSKillswitch killswitch;

        [DataMember(Name = "blz")]
        public string blz;

        [DataMember(Name = "blzPossible")]
        public List<string> blzPossible;
    }
}
