/*
 * Android version of PersistenceContextBase. The constructor passes its file, secure-storage and
 * credential services unchanged to the base, and the one override builds each new connection as a
 * SQLiteConnectionWrapper from the base's GetDatabasePath, the given key and true.
 */
using SQLite;
using UMappe.IO;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.ContextMgmt.SQLite;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;

namespace UMappe.Persistence.PersistenceContext.SQLite.Droid
{
    public class PersistenceContext : PersistenceContextBase
    {
        public PersistenceContext(IFileManager fileManager, IUMappeSecureStorage secureStorage, ICredentialService credentialService)
            : base(fileManager, secureStorage, credentialService)
        {
        }

        protected override ISQLiteConnection CreateNewConnection(object key)
        {
            return new SQLiteConnectionWrapper(GetDatabasePath, key, true);
        }
    }
}
