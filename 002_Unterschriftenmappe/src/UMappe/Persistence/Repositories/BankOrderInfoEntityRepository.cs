 /*
  * Implements IBankOrderInfoEntityRepository for BankOrderInfoEntity solely via RepositoryBase,
  * declaring nothing beyond its constructor.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class BankOrderInfoEntityRepository : RepositoryBase<BankOrderInfoEntity>, IBankOrderInfoEntityRepository
    {
        /// <summary>
        /// Passes the context to the base untouched.
        /// </summary>
        public BankOrderInfoEntityRepository(IPersistenceContextBase context)
            : base(context)
        {
        }

    }
}
