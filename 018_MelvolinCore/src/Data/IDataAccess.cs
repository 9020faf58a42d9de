using System.Collections.Generic;

namespace Melvolin.Core.Data
{
    /// <summary>
    /// Marks a data access object, whatever its entity type.
    /// </summary>
    public interface IDataAccess
    {
    }

    /// <summary>
    /// Entity CRUD contract; transactions come from IDataTransaction.
    /// </summary>
    public interface IDataAccess<T> : IDataAccess, IDataTransaction
    {
        /// <summary>
        /// Inserts an entity into the database.
        /// </summary>
        /// <param name="entity">Entity to be saved</param>
        /// <returns>Entity</returns>
        T Insert(T entity);

        /// <summary>
        /// Updates an entity on the database.
        /// </summary>
        /// <param name="entity">Entity to be saved</param>
        /// <returns>Entity</returns>
        T Update(T entity);

        /// <summary>
        /// Saves an entity on the database.
        /// Is intelligent, knows if its insert or update and acts according.
        /// </summary>
        /// <param name="entity">Entity to be saved</param>
        /// <returns>Entity</returns>
        T Save(T entity);

        /// <summary>
        /// Deletes an entity from the database.
        /// </summary>
        /// <param name="entity">Entity to be deleted</param>
        void Delete(T entity);

        /// <summary>
        /// Selects an entity from the database given its key.
        /// </summary>
        /// <param name="id">Entity key</param>
        /// <returns>Entity</returns>
        T Select(object id);

        /// <summary>
        /// Detaches the entity from the entity context.
        /// </summary>
        /// <param name="entity">Entity to be detached</param>
        void Detach(T entity);

        /// <summary>
        /// Gets a list of all entities in the back-end.
        /// </summary>
        /// <returns>List of Entities</returns>
        IList<T> GetAll();
    }
}
