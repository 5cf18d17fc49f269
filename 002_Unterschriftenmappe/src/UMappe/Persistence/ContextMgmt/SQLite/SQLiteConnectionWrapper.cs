/*
 * Adapts sqlite-net's SQLiteConnection to the ISQLiteConnection interface, which
 * PersistenceContextBase uses for its connection and as the return type of CreateNewConnection.
 * Every interface member is implemented explicitly and forwards unchanged to the base member of
 * the same name, with no added logic, locking or error handling. Both constructors build a
 * SQLiteConnectionString from the path, the key and the date storage choice; the second one also
 * takes open flags.
 */
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;

namespace UMappe.Persistence.ContextMgmt.SQLite
{
    public class SQLiteConnectionWrapper : SQLiteConnection, ISQLiteConnection
    {
        /// <summary>
        /// Uses the library's default open flags. storeDateTimeAsTicks defaults to true, so
        /// DateTime values are stored as tick counts unless the caller passes false. The encryption
        /// key goes into the connection string as given.
        /// </summary>
        public SQLiteConnectionWrapper(string databasePath, object encryptionKey, bool storeDateTimeAsTicks = true)
            : base(new SQLiteConnectionString(databasePath, storeDateTimeAsTicks, encryptionKey))
        {
        }

        /// <summary>
        /// Same as the constructor above, but with explicit open flags, for example read-only
        /// access.
        /// </summary>
        public SQLiteConnectionWrapper(string databasePath, object encryptionKey, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = true)
            : base(new SQLiteConnectionString(databasePath, openFlags, storeDateTimeAsTicks, encryptionKey))
        {
        }

        /// <summary>
        /// Explicit implementations can only be reached through an ISQLiteConnection reference;
        /// code that holds the class type calls the base members directly.
        /// </summary>
        TableMapping ISQLiteConnection.GetMapping(Type type, CreateFlags createFlags)
        {
            return base.GetMapping(type, createFlags);
        }

        /// <summary>
        /// Returns Created for a new table or Migrated for an existing one. PersistenceContextBase
        /// compares column counts to tell whether a migration actually added anything.
        /// </summary>
        CreateTableResult ISQLiteConnection.CreateTable<T>(CreateFlags createFlags)
        {
            return base.CreateTable<T>(createFlags);
        }

        CreateTableResult ISQLiteConnection.CreateTable(Type ty, CreateFlags createFlags)
        {
            return base.CreateTable(ty, createFlags);
        }

        /// <summary>
        /// Overloads without an index name leave the naming to the library; unique makes the index
        /// reject duplicate values.
        /// </summary>
        int ISQLiteConnection.CreateIndex(string indexName, string tableName, string[] columnNames,
                                          bool unique)
        {
            return base.CreateIndex(indexName, tableName, columnNames, unique);
        }

        int ISQLiteConnection.CreateIndex(string indexName, string tableName, string columnName,
                                          bool unique)
        {
            return base.CreateIndex(indexName, tableName, columnName, unique);
        }

        int ISQLiteConnection.CreateIndex(string tableName, string columnName, bool unique)
        {
            return base.CreateIndex(tableName, columnName, unique);
        }

        int ISQLiteConnection.CreateIndex(string tableName, string[] columnNames, bool unique)
        {
            return base.CreateIndex(tableName, columnNames, unique);
        }

        /// <summary>
        /// Returns one ColumnInfo per column, or an empty list when the table does not exist.
        /// </summary>
        List<SQLiteConnection.ColumnInfo> ISQLiteConnection.GetTableInfo(string tableName)
        {
            return base.GetTableInfo(tableName);
        }

        /// <summary>
        /// The values in ps bind in order to the placeholders in cmdText.
        /// </summary>
        SQLiteCommand ISQLiteConnection.CreateCommand(string cmdText, params object[] ps)
        {
            return base.CreateCommand(cmdText, ps);
        }

        /// <summary>
        /// Returns the number of rows the statement changed.
        /// </summary>
        int ISQLiteConnection.Execute(string query, params object[] args)
        {
            return base.Execute(query, args);
        }

        List<object> ISQLiteConnection.Query(TableMapping map, string query, params object[] args)
        {
            return base.Query(map, query, args);
        }

        /// <summary>
        /// Maps each result row onto T by column name; PersistenceContextBase calls it with int for
        /// its existence probes.
        /// </summary>
        List<T> ISQLiteConnection.Query<T>(string query, params object[] args)
        {
            return base.Query<T>(query, args);
        }

        /// <summary>
        /// Returns null when no row has the given primary key.
        /// </summary>
        object ISQLiteConnection.Find(object pk, TableMapping map)
        {
            return base.Find(pk, map);
        }

        void ISQLiteConnection.BeginTransaction()
        {
            base.BeginTransaction();
        }

        /// <summary>
        /// The returned savepoint name is the value that RollbackTo and Release expect.
        /// </summary>
        string ISQLiteConnection.SaveTransactionPoint()
        {
            return base.SaveTransactionPoint();
        }

        void ISQLiteConnection.Rollback()
        {
            base.Rollback();
        }

        void ISQLiteConnection.RollbackTo(string savepoint)
        {
            base.RollbackTo(savepoint);
        }

        void ISQLiteConnection.Release(string savepoint)
        {
            base.Release(savepoint);
        }

        void ISQLiteConnection.Commit()
        {
            base.Commit();
        }

        /// <summary>
        /// The action runs inside a savepoint that is released when the action succeeds and rolled
        /// back if it throws.
        /// </summary>
        void ISQLiteConnection.RunInTransaction(Action action)
        {
            base.RunInTransaction(action);
        }

        /// <summary>
        /// With runInTransaction true, all objects are inserted in one transaction, so either all
        /// rows are kept or none are; the result is the number inserted.
        /// </summary>
        int ISQLiteConnection.InsertAll(IEnumerable objects, bool runInTransaction)
        {
            return base.InsertAll(objects, runInTransaction);
        }

        int ISQLiteConnection.InsertAll(IEnumerable objects, string extra, bool runInTransaction)
        {
            return base.InsertAll(objects, extra, runInTransaction);
        }

        int ISQLiteConnection.InsertAll(IEnumerable objects, Type objType, bool runInTransaction)
        {
            return base.InsertAll(objects, objType, runInTransaction);
        }

        int ISQLiteConnection.Insert(object obj)
        {
            return base.Insert(obj);
        }

        int ISQLiteConnection.Insert(object obj, Type objType)
        {
            return base.Insert(obj, objType);
        }

        /// <summary>
        /// extra is placed after INSERT in the statement, for example OR REPLACE.
        /// </summary>
        int ISQLiteConnection.Insert(object obj, string extra)
        {
            return base.Insert(obj, extra);
        }

        int ISQLiteConnection.Insert(object obj, string extra, Type objType)
        {
            return base.Insert(obj, extra, objType);
        }

        /// <summary>
        /// Replaces the row that has the same primary key, or inserts a new row if there is none.
        /// </summary>
        int ISQLiteConnection.InsertOrReplace(object obj)
        {
            return base.InsertOrReplace(obj);
        }

        int ISQLiteConnection.InsertOrReplace(object obj, Type objType)
        {
            return base.InsertOrReplace(obj, objType);
        }

        /// <summary>
        /// Finds the row by primary key and returns the number of rows updated.
        /// </summary>
        int ISQLiteConnection.Update(object obj)
        {
            return base.Update(obj);
        }

        int ISQLiteConnection.Update(object obj, Type objType)
        {
            return base.Update(obj, objType);
        }

        int ISQLiteConnection.UpdateAll(IEnumerable objects, bool runInTransaction)
        {
            return base.UpdateAll(objects, runInTransaction);
        }

        void ISQLiteConnection.Close()
        {
            base.Close();
        }

        string ISQLiteConnection.DatabasePath
        {
            get
            {
                return base.DatabasePath;
            }
        }

        /// <summary>
        /// Switches the library's own timing of each statement on or off for this connection.
        /// </summary>
        bool ISQLiteConnection.TimeExecution
        {
            get
            {
                return base.TimeExecution;
            }
            set
            {
                base.TimeExecution = value;
            }
        }

        bool ISQLiteConnection.Trace
        {
            get
            {
                return base.Trace;
            }
            set
            {
                base.Trace = value;
            }
        }

        /// <summary>
        /// Read-only here; its value is fixed by the constructor argument.
        /// </summary>
        bool ISQLiteConnection.StoreDateTimeAsTicks
        {
            get
            {
                return base.StoreDateTimeAsTicks;
            }
        }

        /// <summary>
        /// How long a call waits on a locked database before it fails.
        /// </summary>
        TimeSpan ISQLiteConnection.BusyTimeout
        {
            get
            {
                return base.BusyTimeout;
            }
            set
            {
                base.BusyTimeout = value;
            }
        }

        IEnumerable<TableMapping> ISQLiteConnection.TableMappings
        {
            get
            {
                return base.TableMappings;
            }
        }

        bool ISQLiteConnection.IsInTransaction
        {
            get
            {
                return base.IsInTransaction;
            }
        }

        /// <summary>
        /// Handlers attach to the base event, so they fire for changes made through the class or
        /// through the interface.
        /// </summary>
        event EventHandler<NotifyTableChangedEventArgs> ISQLiteConnection.TableChanged
        {
            add
            {
                base.TableChanged += value;
            }
            remove
            {
                base.TableChanged -= value;
            }
        }

        int ISQLiteConnection.Delete(object objToDelete)
        {
            return base.Delete(objToDelete);
        }

        /// <summary>
        /// Deletes by primary key using the table mapping of T, and returns the number of rows
        /// removed.
        /// </summary>
        int ISQLiteConnection.Delete<T>(object primaryKey)
        {
            return base.Delete<T>(primaryKey);
        }

        /// <summary>
        /// The returned query is deferred and runs only when it is enumerated.
        /// </summary>
        TableQuery<T> ISQLiteConnection.Table<T>()
        {
            return base.Table<T>();
        }
    }
}
