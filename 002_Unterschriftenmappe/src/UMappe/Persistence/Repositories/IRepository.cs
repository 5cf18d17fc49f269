using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UMappe.Entities;

namespace UMappe.Persistence.Repositories
{
    /// <summary>
    /// Basic operations on the table of one entity type.
    /// </summary>
    public interface IRepository<T>
        where T : EntityBase, new()
    {
        void Add(T newEntity);
        void Update(T changedEntity);
        void AddOrUpdate(T newOrChangedEntity);
        void AddOrUpdate(IEnumerable<T> newOrChangedEntities);
        void Remove(T obsoleteEntity);
        void RemoveAll();
        void RemoveAllThat(Expression<Func<T, bool>> predicate);
        IEnumerable<T> Load(Expression<Func<T, bool>> predicate);
        int CountAllEntities();
    }

    public interface IAccountEntityRepository : IRepository<AccountEntity> { }

    public interface IAccountInfoEntityRepository : IRepository<AccountInfoEntity> { }

    public interface IBankCodeEntityRepository : IRepository<BankCodeEntity> { }

    public interface IBankOrderEntityRepository : IRepository<BankOrderEntity> { }

    public interface IBankOrderInfoEntityRepository : IRepository<BankOrderInfoEntity> { }

    public interface IContextRepository : IRepository<ContextEntity> { }

    public interface IOriginatorInfoEntityRepository : IRepository<OriginatorInfoEntity> { }

    public interface IPushNotificationItemEntityRepository : IRepository<PushNotificationItemEntity> { }

    public interface ISignerInfoEntityRepository : IRepository<SignerInfoEntity> { }
}
