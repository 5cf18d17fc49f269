 /*
  * Fulfils IBankOrderEntityRepository for BankOrderEntity purely through members inherited from
  * RepositoryBase.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
 {
   public  class BankOrderEntityRepository : RepositoryBase<BankOrderEntity>, IBankOrderEntityRepository
    {
        /// <summary>
        /// Hands the context to the base as is.
        /// </summary>
        public BankOrderEntityRepository(IPersistenceContextBase context) : base(context)
        {
        }
    }
}
