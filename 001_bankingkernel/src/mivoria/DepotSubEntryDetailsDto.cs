using Newtonsoft.Json;
using System.Collections.Generic;

namespace mivoria
{
    /// <summary>
    /// depot details, as part of segment DepotDetails
    /// </summary>
    public class DepotSubEntryDetailsDto : DtoBase
    {
        /// <summary>
        /// constructor, for serializer
        /// </summary>
        public DepotSubEntryDetailsDto()
        {
            // ClassName holds this type's name as a literal string. LockNotes starts as an empty
            // list, so a new instance has no null list there.
            ClassName = "DepotSubEntryDetailsDto";
        }

        /// <summary>
        /// depot key, able to identify depot
        /// </summary>
        [JsonProperty(PropertyName="depotKey")]
        public string DepotKey { get; set; }

        /// <summary>
        /// type of custody
        /// </summary>
        [JsonProperty(PropertyName="custodyType")]
        public long CustodyType { get; set; }

        /// <summary>
        /// distribution channel mark
        /// </summary>
        [JsonProperty(PropertyName="distributionChannelMark")]
        public long DistributionChannelMark { get; set; }

        /// <summary>
        /// depot location
        /// </summary>
        [JsonProperty(PropertyName="depository")]
        public string Depository { get; set; }

        /// <summary>
        /// locked until date
        /// </summary>
        [JsonProperty(PropertyName="lockingToDateTime")]
        public DateTimeDto LockingToDateTime { get; set; }

        /// <summary>
        /// lock notes
        /// </summary>
        [JsonProperty(PropertyName="lockNotes")]
        public List<string> LockNotes { get; set; } = new List<string>();

        /// <summary>
        /// format object as string
        /// </summary>
        public override string ToString()
        {
            // CustodyType, DistributionChannelMark and LockNotes never appear in the output. Only
            // a non-empty DepotKey and Depository and a non-null LockingToDateTime are appended,
            // each followed by three spaces.
            string retval = "";
            retval += base.ToString() + "   ";
            if (DepotKey != null && DepotKey.Length > 0)
            {
                retval += DepotKey + "   ";
            }
            if (Depository != null && Depository.Length > 0)
            {
                retval += Depository + "   ";
            }
            if (LockingToDateTime != null)
            {
                retval += LockingToDateTime.ToString() + "   ";
            }
            return retval;
        }
    }
}
