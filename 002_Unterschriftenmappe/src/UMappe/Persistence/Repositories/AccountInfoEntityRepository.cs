 /*
  * Backs IAccountInfoEntityRepository with RepositoryBase for AccountInfoEntity and adds no
  * behaviour of its own.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class AccountInfoEntityRepository : RepositoryBase<AccountInfoEntity>, IAccountInfoEntityRepository
    {
        /// <summary>
        /// Forwards the context to the base unchanged.
        /// </summary>
        public AccountInfoEntityRepository(IPersistenceContextBase context)
            : base(context)
        {
        }
    }
}
