/*
 * Entity holding a numeric notification type and a data digest string on top of EntityBase.
 */
using SQLite;
using System;

namespace UMappe.Entities
{
    public class PushNotificationItemEntity : EntityBase
    {
        public int Type { get; set; }
        public string DataDigest { get; set; }

        public PushNotificationItemEntity()
        {
        }
    }
}
