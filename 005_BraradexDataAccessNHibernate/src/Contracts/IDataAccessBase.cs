using System.Collections.Generic;

namespace Braradex.DataAccess.Contracts
{
    /// <summary>
    /// Basic data access of one entity type; the writes hand back the entity they stored.
    /// </summary>
    public interface IDataAccessBase<T> where T : class
    {
        T Insert(T entity);

        T Update(T entity);

        T Save(T entity);

        void Delete(T entity);

        T GetById(object id);

        IList<T> GetAll();
    }

    /// <summary>
    /// Callers begin, then either commit or roll back, the same unit of work.
    /// </summary>
    public interface IDataTransaction
    {
        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }
}
