 /*
  * Provides OriginatorInfoEntity storage behind IOriginatorInfoEntityRepository, relying wholly on
  * RepositoryBase for its operations.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class OriginatorInfoEntityRepository : RepositoryBase<OriginatorInfoEntity>, IOriginatorInfoEntityRepository
    {
        /// <summary>
        /// Forwards the context unchanged to the base.
        /// </summary>
        public OriginatorInfoEntityRepository(IPersistenceContextBase context) : base(context)
        {
        }
    }
}
