/*
 * Entity maintenance contract: save, insert, update, delete by entity or by id, fetch one or all.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    public interface IEntityMaintenance<T>
    {
        T Save(T entity);

        T Insert(T entity);

        T Update(T entity);

        void Delete(T entity);

        void DeleteById(object Id);

        T Get(object Id);

        List<T> GetAll();
    }
}
