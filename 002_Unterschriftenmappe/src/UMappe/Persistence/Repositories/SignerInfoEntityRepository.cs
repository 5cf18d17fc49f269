 /*
  * Backs ISignerInfoEntityRepository for SignerInfoEntity using only what RepositoryBase provides,
  * adding no members.
  */
 using UMappe.Entities;
 using UMappe.Persistence.ContextMgmt;
 using UMappe.Persistence.Repositories.SQLite;

 namespace UMappe.Persistence.Repositories
{
    public class SignerInfoEntityRepository : RepositoryBase<SignerInfoEntity>, ISignerInfoEntityRepository
    {
        /// <summary>
        /// Hands the context unchanged to the base.
        /// </summary>
        public SignerInfoEntityRepository(IPersistenceContextBase context)
            : base(context)
        {
        }

    }
}
