using System.Collections.Generic;

namespace Braradex.DataAccess.Contracts
{
    /// <summary>
    /// Basic data access of one entity type, shared by the NHibernate and Entity Framework bases.
    /// </summary>
    public interface IDataAccessBase<T> where T : class
    {
        void Insert(T entity);

        void Update(T entity);

        void Delete(T entity);

        T GetById(object id);

        IList<T> GetAll();
    }
}
