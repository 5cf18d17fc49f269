using System.Runtime.CompilerServices;
using SQLite;

namespace UMappe.Persistence.ContextMgmt
{
    /// <summary>
    /// Opening and closing of the encrypted connection.
    /// </summary>
    public abstract partial class PersistenceContextBase
    {
        static PersistenceContextBase()
        {
            // sqlite-net sets the plain SQLite library in its static constructor; the database is opened
            // with the cipher library (SQLite3 Multiple Ciphers), so that the app password really encrypts it.
            RuntimeHelpers.RunClassConstructor(typeof(SQLiteConnection).TypeHandle);
            SQLitePCL.Batteries_V2.Init();
        }

        /// <summary>
        /// Closes the current connection.
        /// </summary>
        private void CloseConnection()
        {
            lock (RepositoryLock)
            {
                CurrentConnection?.Dispose();
                CurrentConnection = null;
                Disposed = true;
            }
        }
    }
}
