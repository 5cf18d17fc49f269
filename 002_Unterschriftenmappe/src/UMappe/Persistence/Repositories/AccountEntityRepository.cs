 /*
  * Serves IAccountEntityRepository for AccountEntity without members of its own, so RepositoryBase
  * supplies every operation.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class AccountEntityRepository : RepositoryBase<AccountEntity>, IAccountEntityRepository
    {
        /// <summary>
        /// The context passes unchanged to the base.
        /// </summary>
        public AccountEntityRepository(IPersistenceContextBase context)
            : base(context)
        {
        }
    }
}
