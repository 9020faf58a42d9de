/*
 * Generic repository contract for a class entity: insert, update and delete by entity or
 * predicate, lookups by long or string key, and predicate queries.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Braradex.DataAccess.EF
{
    public interface IRepository<T> where T : class
    {
        void Insert(T entity);
        void Update(T entity);
        void Delete(T entity);
        void Delete(Expression<Func<T, bool>> where);
        T GetById(long id);
        T GetById(string id);
        T Get(Expression<Func<T, bool>> where);
        IEnumerable<T> GetAll();
        IEnumerable<T> GetMany(Expression<Func<T, bool>> where);
    }
}
