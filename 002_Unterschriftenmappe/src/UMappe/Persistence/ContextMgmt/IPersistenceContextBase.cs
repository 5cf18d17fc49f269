using System;

namespace UMappe.Persistence.ContextMgmt
{
    /// <summary>
    /// The encrypted database of the app, opened with the app password.
    /// </summary>
    public interface IPersistenceContextBase : IDisposable
    {
        bool HasDataStore { get; }
        global::SQLite.ISQLiteConnection Connection { get; }
        void DeleteDataStore();
        bool Login(string key);
        void Logout();
        bool ChangeKey(string newKey);
    }
}
