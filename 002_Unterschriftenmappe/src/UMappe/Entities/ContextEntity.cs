/*
 * Stores a URL with host, partner and user IDs as an SQLite row keyed by the Guid from EntityBase.
 */
using System;

namespace UMappe.Entities
{
    public class ContextEntity : EntityBase
    {
        public Guid FkAccountEntity { get; set; }
        public string Url { get; set; }
        public string HostId { get; set; }
        public string PartnerId { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Leaves every string null and FkAccountEntity at Guid.Empty.
        /// </summary>
        public ContextEntity()
        {
        }

        /// <summary>
        /// FkAccountEntity is not set here and stays Guid.Empty.
        /// </summary>
        public ContextEntity(string url, string hostId, string partnerId, string userId)
        {
            Url = url;
            HostId = hostId;
            PartnerId = partnerId;
            UserId = userId;
        }
    }
}
