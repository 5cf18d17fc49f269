/*
 * Manages one keyed SQLite database file in the app documents folder. Login opens a connection
 * with the given key through the derived class's CreateNewConnection, probes it with a query on
 * sqlite_master, and on success runs CheckDatabase to create or migrate the tables. IsStoreActive
 * is the single login test behind Login, ChangeKey and DeleteDataStore, and it depends on the
 * shared connection field and the Disposed flag, which Login and Dispose set. A database that has
 * none of the three core tables also wipes stored keys and credentials and resets the installation
 * date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using UMappe.Diagnostics;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.IO;
using UMappe.Persistence.ContextMgmt.SQLite;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;

namespace UMappe.Persistence.ContextMgmt
{
    /// <summary>
    /// Base for the PersistenceContext
    /// </summary>
    public abstract partial class PersistenceContextBase : IPersistenceContextBase, IDisposable
    {
        /// <summary>
        /// A lock object for the persistance
        /// </summary>
        public static readonly object RepositoryLock = new object();

        private readonly IFileManager _fileManager;
        private readonly IUMappeSecureStorage _secureStorage;
        private readonly ICredentialService _credentialService;
        /// <summary>
        /// Login assigns this field. Dispose disposes the connection without clearing the field, so
        /// IsStoreActive checks Disposed as well as null.
        /// </summary>
        private ISQLiteConnection _connection;
        /// <summary>
        /// Becomes true after Dispose and false again when Login opens a new connection; it stops
        /// Dispose from running twice.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Is this disposed
        /// </summary>
        private bool Disposed
        {
            get => _disposed;
            set => _disposed = value;
        }

        /// <summary>
        /// Represents if the user is logged in (store unlocked or not)
        /// </summary>
        private bool IsLoggedIn => IsStoreActive();

        /// <summary>
        /// The file name for the data base
        /// </summary>
        private static string DatabaseFileName => "UmappeDatabase.db3";

        /// <summary>
        /// Current connection of the database
        /// </summary>
        private ISQLiteConnection CurrentConnection
        {
            get => _connection;
            set => _connection = value;
        }

        /// <summary>
        /// Gets the path to the database
        /// </summary>
        protected string GetDatabasePath
        {
            // Recomputed on every read: a documents path of /docs gives /docs/UmappeDatabase.db3.
            get => Path.Combine(_fileManager.GetPathToAppDocuments(), DatabaseFileName);
        }

        /// <summary>
        /// Represents a database initialization status.
        /// </summary>
        public bool HasDataStore
        {
            // Only tests that the file exists; it says nothing about an open connection or whether
            // a key fits.
            get => _fileManager.CheckIfPathExists(GetDatabasePath);
        }

        /// <summary>
        /// The current connection of the database
        /// </summary>
        public ISQLiteConnection Connection
        {
            // Null until the first Login; after Dispose it still holds the disposed connection
            // object.
            get => CurrentConnection;
        }

        protected PersistenceContextBase(IFileManager fileManager,
                                         IUMappeSecureStorage secureStorage,
                                         ICredentialService credentialService)
        {
            // The dependencies are only stored; no connection is opened until Login.
            _fileManager = fileManager;
            _secureStorage = secureStorage;
            _credentialService = credentialService;
        }

        /// <summary>
        /// Clear/Delete the database
        /// </summary>
        public void DeleteDataStore()
        {
            try
            {
                // An active connection is disposed first, so the file is not removed under a live
                // connection.
                if (IsLoggedIn) Dispose();
                if (HasDataStore)
                {
                    var file = _fileManager.GetFile(GetDatabasePath);
                    // If GetFile returns null, nothing is deleted. Any exception is traced and
                    // swallowed, so the caller gets no result either way.
                    file?.Delete();
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e);
            }
        }

        /// <summary>
        /// Try to open the database with a new connection
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Login(string key)
        {
            try
            {
                // An already active connection is reused, and the key argument is then ignored.
                if (!IsLoggedIn) 
                {
                    // The connection is stored and Disposed is cleared before the probe below, so
                    // IsStoreActive tests this new connection. If the probe query fails, for
                    // instance because the key does not fit, IsLoggedIn is false.
                    CurrentConnection = CreateNewConnection(key);
                    Disposed = false;
                }

                if(IsLoggedIn)
                {
                    // Runs on every successful Login, repeats included, so table creation and the
                    // account migration check happen each time.
                    CheckDatabase();
                }                             
            }
            catch (Exception e)
            {
                // Any failure here, including one from CheckDatabase, is traced with its message,
                // and the method still returns the current login state.
                Trace.TraceError("Database login failed", CustomExceptionTypes.DATABASE_ERROR, new Dictionary<string, string>
                {
                    { "sql statement", e.Message }
                });
            }
            return IsLoggedIn;
        }

        /// <summary>
        /// Closes the connection
        /// </summary>
        public void Logout()
        {
            CloseConnection();
        }

        /// <summary>
        /// Change the key of the database
        /// </summary>
        /// <param name="newKey"></param>
        /// <returns></returns>
        public bool ChangeKey(string newKey)
        {
            var success = false;

            // Without an active connection there is nothing to rekey.
            if (!IsLoggedIn) return false;
            try
            {
                CurrentConnection.ExecuteScalar<string>("PRAGMA rekey = '" + newKey?.Replace("'", "''") + "';");
                success = true;
            }
            catch (SQLiteException e)
            {
                Trace.TraceError("Database login failed", CustomExceptionTypes.DATABASE_ERROR, new Dictionary<string, string>
                {
                    { "sql statement", e.Message }
                });
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Dispose an existing connection
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing until Login sets Disposed back to false.
            if (Disposed) return;

            if (CurrentConnection != null)
            {
                CurrentConnection.Dispose();
            }

            Disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Creates the tables of the database (if they do not exist)
        /// </summary>
        private void CheckDatabase()
        {
            // If none of the ContextEntity, AccountEntity or BankCodeEntity tables exists, the
            // database is treated as a fresh install. The keys and credentials held in secure
            // storage and in the credential service are removed, and the installation date is set
            // to now.
            if (!CheckIfAnyTableExists())
            {
                _secureStorage.DeleteAesKey(Models.KeyType.AuthenticationPasswordKey);
                _secureStorage.DeleteAesKey(Models.KeyType.SignaturePasswordKey);
                _secureStorage.DeleteFKPUserID();
                _secureStorage.DeleteFKPPassword();
                _secureStorage.DeleteFKPBankcode();
                _secureStorage.DeleteFKPUrl();
                _credentialService.DeleteCredential("FKPSalt");
                _credentialService.DeleteCredential("fkpChiffre");
                Settings.InstallationDate = DateTime.UtcNow;
                Disposed = false;
            }

            // CreateTable creates missing tables and adds new columns to existing ones, so these
            // calls can repeat on every login.
            CurrentConnection.CreateTable<ContextEntity>();
            CurrentConnection.CreateTable<BankCodeEntity>();
            CurrentConnection.CreateTable<BankOrderEntity>();
            CurrentConnection.CreateTable<PushNotificationItemEntity>();
            // sqlite-net answers "Migrated" for every table that exists already: migrated is a table that got new columns
            int accountColumns = CurrentConnection.GetTableInfo(typeof(AccountEntity).Name).Count;
            var result = CurrentConnection.CreateTable<AccountEntity>();
            // Example: 5 columns before and 6 after sets tableMigrated, so stored accounts are
            // deleted. A table that was just created returns Created, which keeps tableMigrated
            // false.
            bool tableMigrated = result == CreateTableResult.Migrated && CurrentConnection.GetTableInfo(typeof(AccountEntity).Name).Count != accountColumns;

            if(!tableMigrated)
            {
                return;
            }

            // The table name comes from the entity type name, the same name used by GetTableInfo
            // above.
            CurrentConnection.Query<int>(@"DELETE FROM " + typeof(AccountEntity).Name);
            var result2 = CurrentConnection.Query<AccountEntity>(@"SELECT * FROM " + typeof(AccountEntity).Name);

            // The re-read confirms the table is empty; a failure is only traced, not thrown.
            bool check = result2.Count > 0;

            if(check)
            {
                Trace.TraceError("Account table could not be cleared", CustomExceptionTypes.DATABASE_ERROR);
            }
        }

        /// <summary>
        /// Checks for an empty database
        /// </summary>
        /// <returns></returns>
        private bool CheckIfAnyTableExists()
        {
            var rv = false;

            try
            {
                // A row comes back for each of the three tables that is present, so one existing
                // table is enough to return true.
                var res = CurrentConnection.Query<int>("SELECT 1 FROM sqlite_master WHERE type='table' AND (name = '" + typeof(ContextEntity).Name + "' OR name = '" + typeof(AccountEntity).Name + "' OR name = '" + typeof(BankCodeEntity).Name + "')");
                rv = res.Count > 0;
            }
            catch (Exception e)
            {
                Trace.TraceError("Database check failed with exception", e, CustomExceptionTypes.DATABASE_ERROR);
                // Rethrown after tracing, so CheckDatabase stops before creating tables and
                // Login's catch records the failure.
                throw;
            }

            return rv;
        }

        /// <summary>
        /// Checks if the store is active
        /// </summary>
        /// <returns></returns>
        private bool IsStoreActive()
        {
            bool rv;
            try
            {
                // A connection that was never opened or was disposed counts as logged out, without
                // touching the database.
                if (CurrentConnection == null || Disposed) return false;
                var res = CurrentConnection.Query<int>(@"SELECT 1 FROM sqlite_master");
                // A query that does not throw returns a list, even an empty one, so any successful
                // probe counts as active; the row count is not checked.
                rv = res != null;
            }
            catch (Exception e)
            {
                // A failed probe is traced as information, not as an error, and reported as logged
                // out.
                rv = false;
                Trace.TraceInformation("Login check failed with exception", new Dictionary<string, string>
                {
                    { "mex", e.Message },
                    { "stack", e.StackTrace }
                });
            }

            return rv;
        }

        /// <summary>
        /// A new database connection
        /// </summary>
        /// <param name="key"></param>
        protected abstract ISQLiteConnection CreateNewConnection(object key);
    }
}
