using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using System.Linq.Expressions;
using NHibernate.Criterion;
using Braradex.DataAccess.Contracts;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Clase base para maneja entidades con NHibernate 
    /// </summary>
    /// <typeparam name="T">Tipo de dato a interactuar</typeparam>
    public class DataAccessBase<T> : NHibernateSession, IDataAccessBase<T> where T : class
    {
        /// <summary>
        /// The shared session is passed to the base, but Session below reads the manager again
        /// rather than using it.
        /// </summary>
        public DataAccessBase() : base(NHibernateSessionManager.Instance.Session) { }

        public ISession Session
        {
            get { return NHibernateSessionManager.Instance.Session; }
        }

        /// <summary>
        /// Finds an object by its primary key.
        /// </summary>
        /// <param name="id">The pk value.</param>
        public T GetById(object id)
        {
            var crit = Session.CreateCriteria(typeof (T));
            // Assumes every mapped entity exposes a property named Id; UniqueResult throws if more
            // than one row matches and returns null if none does.
            crit.Add(Restrictions.Eq("Id", id));
            return crit.UniqueResult<T>();
        }

        /// <summary>
        /// Insert a new item in the database.
        /// </summary>
        /// <param name="entity">The entity to insert.</param>
        public void Insert(T entity)
        {
                // The shared session runs with FlushMode.Never, so the insert is flushed here.
                Session.Save(entity);
                Session.Flush();
        }

        /// <summary>
        /// Update an item already existing in the database.
        /// </summary>
        /// <param name="entity">The entity to update.</param>
        public void Update(T entity)
        {
            try
            {
                Session.Merge(entity);
                // The explicit Flush is required because the shared session never flushes on its
                // own.
                Session.Flush();
            }
            catch (Exception exp)
            {
                // Only the inner message is kept, so the original exception type and stack trace
                // are lost.
                throw new Exception((exp.InnerException != null ? exp.InnerException.Message : exp.Message));
            }
        }

        /// <summary>
        /// Delete an item from the database.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        public void Delete(T entity)
        {
            Session.Transaction.Begin();
            try
            {
                Session.Delete(entity);
                // The shared session runs with FlushMode.Never, so the delete is flushed before
                // the commit, inside the transaction.
                Session.Flush();
                Session.Transaction.Commit();
            }
            catch (Exception exp)
            {
                // Rollback undoes the delete, then the error is rethrown with only a message.
                Session.Transaction.Rollback();
                throw new Exception((exp.InnerException != null ? exp.InnerException.Message : exp.Message));
            }
        }

        /// <summary>
        /// Retrieves all existing instances of T.
        /// </summary>
        /// <returns>A collection of objects of type T</returns>
        public IList<T> GetAll()
        {
            var crit = Session.CreateCriteria(typeof (T));
            // Loads every row of T with no limit.
            return crit.List<T>();
        }
    }
}
