 /*
  * Gives BankCodeEntity its repository through IBankCodeEntityRepository, with all operations
  * inherited from RepositoryBase.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class BankCodeEntityRepository : RepositoryBase<BankCodeEntity>, IBankCodeEntityRepository
    {
        /// <summary>
        /// The context goes straight to the base.
        /// </summary>
        public BankCodeEntityRepository(IPersistenceContextBase context)
            : base(context)
        {
        }
    }
}
