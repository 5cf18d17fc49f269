using Newtonsoft.Json;

namespace mivoria
{
    /// <summary>
    /// EBICS messages UpaRequest and UpaResponse
    /// </summary>
    public class UpaDto : SegmentBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public UpaDto()
        {
            // Derives from SegmentBase rather than DtoBase, yet ClassName is still set here as a
            // literal of the type name.
            ClassName = "UpaDto";
        }

        /// <summary>
        /// n2.28 user identity attribute for ES holder
        /// </summary>
        [JsonProperty(PropertyName="loginName")]
        public string LoginName { get; set; }

        /// <summary>
        /// version number of internal order parameter description <= 3 occurrences; -> para_seqered.htm
        /// </summary>
        [JsonProperty(PropertyName="updVersion")]
        public long UpdVersion { get; set; }

        /// <summary>
        /// using of order parameters <= 3 occurrences; -> para_seqered.htm
        /// </summary>
        [JsonProperty(PropertyName="updUsage")]
        public long UpdUsage { get; set; }

        /// <summary>
        /// user name according to name server
        /// </summary>
        [JsonProperty(PropertyName="userName")]
        public string UserName { get; set; }

        /// <summary>
        /// forms of organization under and designed for the message
        /// </summary>
        [JsonProperty(PropertyName="generalExtension")]
        public string GeneralExtension { get; set; }

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // UpdVersion and UpdUsage are longs and never printed. LoginName, UserName and
            // GeneralExtension appear in that order when non-empty, each followed by three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            if (LoginName != null && LoginName.Length > 0)
            {
                retval += LoginName + "   ";
            }
            if (UserName != null && UserName.Length > 0)
            {
                retval += UserName + "   ";
            }
            if (GeneralExtension != null && GeneralExtension.Length > 0)
            {
                retval += GeneralExtension + "   ";
            }
            return retval;
        }
    }
}
