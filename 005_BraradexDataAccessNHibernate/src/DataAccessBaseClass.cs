using Braradex.DataAccess.Contracts;
using Braradex.DataAccess.NHibernate.Session;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Generic data access for entity T. Each write operation runs in its own transaction unless a
    /// batch or outer transaction is already open.
    /// </summary>
    public class DataAccessBaseClass<T> : NhibernateDataAccess, IDataAccessBase<T>, IDataTransaction where T : class
    {
        #region Public Fields

        public DataAccessBaseClass()
        {
            // Uses the shared session of the mapping-file manager.
            session = NHSessionManager.Instance.Session;
        }

        /// <summary>
        /// Set the Session property
        /// </summary>
        /// <param name="withFluentMapping"></param>
        public DataAccessBaseClass(bool withFluentMapping)
        {
            // The argument value is ignored; any call to this overload uses the fluent session
            // manager.
            session = NHFluentSessionManager.Instance.Session;
        }

        public ISession Session
        {
            get { return session; }
        }

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Get an object by using its id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetById(object id)
        {
            // Requires T to have a mapped property named "Id"; returns null when nothing matches
            // and throws when more than one row matches.
            ICriteria criteria = Session.CreateCriteria(typeof(T));
            return criteria
                .Add(Restrictions.Eq("Id", id))
                .UniqueResult<T>();
        }

        /// <summary>
        /// Insert a new object into the database
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public T Insert(T entity)
        {
            CheckTransactionBegins();
            try
            {
                Session.Save(entity);
                CheckTransactionEnds();
            }
            catch (Exception ex)
            {
                // Rolls back on any failure, including one raised by the flush or commit, and
                // clears the shared session so that later flushes do not meet the refused entity.
                RollbackTransaction();
                Session.Clear();
                // Only the inner or outer message is rethrown; the original exception type and
                // stack trace are lost.
                throw new Exception(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
            return entity;
        }


        /// <summary>
        /// Update an existing object on the database
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public T Update(T entity)
        {
            CheckTransactionBegins();
            try
            {
                Session.Update(entity);
                CheckTransactionEnds();
            }
            catch (Exception ex)
            {
                RollbackTransaction();
                Session.Clear();
                throw new Exception(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
            return entity;
        }

        /// <summary>
        /// Merge an object into the database
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public T Save(T entity)
        {
            CheckTransactionBegins();
            try
            {
                // Merge returns the persistent copy, which may be a different object from the one
                // passed in; callers must use the returned value.
                entity = Session.Merge(entity);
                CheckTransactionEnds();
            }
            catch (Exception ex)
            {
                RollbackTransaction();
                Session.Clear();
                throw new Exception(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
            return entity;
        }

        /// <summary>
        /// Delete an object on the database
        /// </summary>
        /// <param name="entity"></param>
        public void Delete(T entity)
        {
            CheckTransactionBegins();
            try
            {
                Session.Delete(entity);
                CheckTransactionEnds();
            }
            catch (Exception ex)
            {
                RollbackTransaction();
                Session.Clear();
                throw new Exception(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
            }
        }

        /// <summary>
        /// Get all the objects from database
        /// </summary>
        /// <returns></returns>
        public IList<T> GetAll()
        {
            ICriteria criteria = Session.CreateCriteria(typeof(T));
            return criteria
                .List<T>();
        }

        /// <summary>
        /// Tell NHibernate to stop track on objects
        /// </summary>
        /// <param name="entity"></param>
        public void Detach(T entity)
        {
            // After eviction, changes made to the entity are no longer tracked or flushed by the
            // session.
            Session.Evict(entity);
        }

        /// <summary>
        /// Begins a session transaction (usually in RESTfull context)
        /// </summary>
        public void BeginTransaction()
        {
            // These members hide the batch methods of the base class. Calls through this type act
            // on the session transaction directly and leave the batch flags unchanged.
            Session.Transaction.Begin();
        }

        /// <summary>
        /// Commits a session transaction (usually in RESTfull context)
        /// </summary>
        public void CommitTransaction()
        {
            Session.Transaction.Commit();
        }

        /// <summary>
        /// Rollsback a session transaction (usually in RESTfull context)
        /// </summary>
        public void RollbackTransaction()
        {
            Session.Transaction.Rollback();
        }

        #endregion Public Methods
    }
}
