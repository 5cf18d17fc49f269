 /*
  * Exposes ContextEntity storage through IContextRepository, whose members come entirely from
  * RepositoryBase rather than this class.
  */
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;
 using UMappe.Entities;
 using UMappe.Persistence.Repositories;

 namespace UMappe.Persistence.Repositories
{
    public class ContextEntityRepository : RepositoryBase<ContextEntity>, IContextRepository
    {
        /// <summary>
        /// The context reaches the base unchanged.
        /// </summary>
        public ContextEntityRepository(IPersistenceContextBase context) : base(context)
        {
        }
    }
}
