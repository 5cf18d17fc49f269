/*
 * Generic base repository that stores and reads entities of type T through the SQLite connection
 * held by a persistence context. Every operation takes the shared static lock
 * PersistenceContextBase.RepositoryLock, so calls from all repositories using that lock run one at
 * a time. The connection is fetched from the context on each access. When it is null, writes are
 * skipped and Load returns null. Batch methods wrap their loops in a transaction and roll back on
 * any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UMappe.Entities;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.ContextMgmt.SQLite;
using SQLite;

namespace UMappe.Persistence.Repositories.SQLite
{
    /// <summary>
    /// Die RepositoryBase hält eine Referenz auf den aktuellen PersistenceContext und übernimmt die Implementierung von Basisoperationen
    /// für alle seine Kinderklassen. Die erste Methode ist dabei das Hinzufügen eines neue Entity...
    /// </summary>
    public abstract class RepositoryBase<T> : IRepository<T>
        where T : EntityBase, new()
    {
        /// <summary>
        /// The context is kept rather than the connection, so conn always reflects whatever
        /// connection the context currently holds.
        /// </summary>
        private readonly IPersistenceContextBase context;

        /// <summary>
        /// Read anew on every use and may be null, which is why every call through it is
        /// null-conditional.
        /// </summary>
        private ISQLiteConnection conn => context.Connection;


        protected RepositoryBase(IPersistenceContextBase context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            // A null connection only writes a console message; the repository is still built and
            // later calls do nothing.
            if (context.Connection == null)
                Console.Write("La connection est nulle");
            this.context = context;
        }


        public void Add(T newEntity)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                conn?.Insert(newEntity);
            }
        }

        /// <summary>
        /// Ein bestehendes Entity updaten
        /// </summary>
        public void Update(T changedEntity)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                conn?.Update(changedEntity);
            }
        }

        public void AddOrUpdate(T newOrChangedEntity)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                // InsertOrReplace writes the entity whether or not a row with its primary key
                // already exists.
                conn?.InsertOrReplace(newOrChangedEntity);
            }
        }

        public void AddOrUpdate(IEnumerable<T> newOrChangedEntities)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                try
                {
                    // A null sequence returns before any transaction is opened, and leaving
                    // through the lock block still releases the lock.
                    if (newOrChangedEntities == null)
                        return;
                            
                    // One transaction makes the batch all-or-nothing: if any entity fails, the
                    // catch rolls back the ones already written.
                    conn?.BeginTransaction();
                    foreach (var entity in newOrChangedEntities)
                    {
                        conn?.InsertOrReplace(entity);
                    }
                    conn?.Commit();
                }
                catch (Exception ex)
                {
                    Console.Write(ex);
                    conn?.Rollback();
                }
            }
        }

        public void Remove(T obsoleteEntity)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                conn?.Delete(obsoleteEntity);
            }
        }

        public void RemoveAll()
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                // The table name is taken from the mapping of T, so the statement targets the
                // table T is stored in.
                string tablename = conn?.Table<T>().Table.TableName;
                conn?.Query<T>($@"DELETE FROM {tablename}");
            }
        }

        public void RemoveAllThat(Expression<Func<T, bool>> predicate)
        {
            // Load takes and releases the lock itself, and each Remove locks again, so other
            // callers may run between the query and the deletes.
            var entities = Load(predicate);

            if (entities == null)
                return;

            foreach (var entity in entities)
            {
                // Each entity is deleted on its own, without a shared transaction.
                Remove(entity);
            }
        }

        /// <summary>
        /// Schreibt über Id das zu löschende Entity auf den Speicher
        /// </summary>
        /// <param name="id">ID des zu löschenden Entities</param>
        public void RemoveById(Guid id)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                // Deletes by primary key, so the id must be the key value of T's table.
                conn?.Delete<T>(id);
            }
        }

        public void RemoveById(IEnumerable<Guid> ids)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                try
                {
                    if (ids == null)
                        return;

                    // Same all-or-nothing pattern as the batch AddOrUpdate: a failure on any id
                    // undoes the deletes before it.
                    conn?.BeginTransaction();
                    foreach (var id in ids)
                    {
                        conn?.Delete<T>(id);
                    }
                    conn?.Commit();
                }
                catch (Exception ex)
                {
                    Console.Write(ex);
                    conn?.Rollback();
                }
            }
        }

        /// <summary>
        /// Die meisten Lösch-Methoden erwarten einen predicate-Parameter der festlegt, was gelöscht Wird...
        /// </summary>
        public virtual IEnumerable<T> Load(Expression<Func<T, bool>> predicate)
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                // Null when there is no connection; RemoveAllThat checks for that result.
                TableQuery<T> tableQuery = conn?.Table<T>();

                // ToList runs the query while the lock is still held, so the rows are read before
                // the lock is released.
                return tableQuery == null ? null : 
                    tableQuery.Where(predicate).ToList();
            }
        }



        public int CountAllEntities()
        {
            lock (PersistenceContextBase.RepositoryLock)
            {
                try
                {
                    var tableQuery = conn?.Table<T>();

                    // Any failure, including a missing connection, yields -1, so callers can tell
                    // a failure from an empty table, which counts 0.
                    return tableQuery.Count();
                }
                catch
                {
                    return -1;
                }
            }
        }
    }
}
