using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UMappe.IO;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.ContextMgmt.SQLite;
using UMappe.Persistence.Repositories;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;

namespace Unterschriftenmappe.Tests.Services
{
    /// <summary>The platform's secure storage, kept in memory.</summary>
    internal class MemorySecureStorage : ISecureStorage
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public string GetValueForKey(string key) => Values.TryGetValue(key, out var value) ? value : string.Empty;
        public void SaveValueWithKey(string key, string value) => Values[key] = value;
        public bool HasKey(string key) => Values.ContainsKey(key);
        public void DeleteValueWithKey(string key) => Values.Remove(key);
    }

    /// <summary>The platform's files, in a folder of its own.</summary>
    internal class FolderFileManager : IFileManager
    {
        private readonly string folder;
        public FolderFileManager(string folder) => this.folder = folder;
        public string GetPathToAppDocuments() => folder;
        public bool CheckIfPathExists(string path) => File.Exists(path);
        public IFileInfo GetFile(string path) => new PlainFile(path);

        private class PlainFile : IFileInfo
        {
            private readonly string path;
            public PlainFile(string path) => this.path = path;
            public void Delete() => File.Delete(path);
        }
    }

    /// <summary>The database of the app as the Android head opens it.</summary>
    internal class FolderPersistenceContext : PersistenceContextBase
    {
        public FolderPersistenceContext(IFileManager fileManager, IUMappeSecureStorage secureStorage, ICredentialService credentialService)
            : base(fileManager, secureStorage, credentialService)
        {
        }

        protected override global::SQLite.ISQLiteConnection CreateNewConnection(object key) => new SQLiteConnectionWrapper(GetDatabasePath, key, true);
    }

    /// <summary>
    /// The services of the app as PlatformInitializer joins them, over a database and a secure storage of their own.
    /// </summary>
    internal class ServiceTestEnvironment : IDisposable
    {
        public const string AppPassword = "App-Passwort-1";
        public const string AuthPassword = "Auth-Passwort-1";
        public const string SignPassword = "Sign-Passwort-1";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "umappe-services-" + Guid.NewGuid().ToString("N"));
        public readonly MemorySecureStorage Storage = new MemorySecureStorage();
        public readonly UMappeSecureStorage SecureStorage;
        public readonly CredentialService Credentials;
        public readonly FolderPersistenceContext Context;
        public readonly AccountProvider Accounts;
        public readonly Authenticator Authenticator;

        static ServiceTestEnvironment()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PHONE_DATA_DIR")))
            {
                Environment.SetEnvironmentVariable("PHONE_DATA_DIR", Path.Combine(Path.GetTempPath(), "umappe-services-phone-" + Environment.ProcessId));
            }
        }

        public ServiceTestEnvironment()
        {
            Directory.CreateDirectory(Folder);
            SecureStorage = new UMappeSecureStorage(Storage);
            Credentials = new CredentialService(Storage);
            Context = new FolderPersistenceContext(new FolderFileManager(Folder), SecureStorage, Credentials);
            Accounts = new AccountProvider(Context, SecureStorage, new AccountEntityRepository(Context), new ContextEntityRepository(Context), new BankCodeEntityRepository(Context));
            Authenticator = new Authenticator(SecureStorage);
        }

        /// <summary>Opens the database with the app password and sets the authentication and signature passwords.</summary>
        public ServiceTestEnvironment LoggedIn()
        {
            Context.Login(AppPassword);
            var keyManager = new UMappe.Services.Manager.KeyManager(SecureStorage);
            keyManager.InitializeAuthPassword(AuthPassword);
            keyManager.InitializeSignPassword(SignPassword);
            return this;
        }

        /// <summary>Sets an environment variable of the process for native code (the native kernel reads it with getenv).</summary>
        public static void SetNativeEnvironment(string name, string value)
        {
            Environment.SetEnvironmentVariable(name, value);
            setenv(name, value, 1);
        }

        [DllImport("libc", CharSet = CharSet.Ansi)]
        private static extern int setenv(string name, string value, int overwrite);

        public void Dispose()
        {
            Context.Logout();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
