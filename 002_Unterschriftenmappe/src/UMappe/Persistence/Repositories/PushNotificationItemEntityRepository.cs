 /*
  * Serves PushNotificationItemEntity through IPushNotificationItemEntityRepository, with
  * RepositoryBase providing all of the actual behaviour.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class PushNotificationItemEntityRepository : RepositoryBase<PushNotificationItemEntity>, IPushNotificationItemEntityRepository
    {
        /// <summary>
        /// The context is passed unchanged to the base.
        /// </summary>
        public PushNotificationItemEntityRepository(IPersistenceContextBase context) : base(context)
        {
        }
    }
}
