/*
 * Generic base for entity data access on top of NHibernateSession. The constructor binds the
 * instance to the session the manager currently holds. Every write follows one pattern: validate
 * (except Delete), begin a transaction if none is active, perform the session operation, then
 * commit through CheckTransactionEnds. Any failure rolls back and is rethrown wrapped in an
 * operation-specific exception.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Melvolin.Core.Data;
using Melvolin.Core.Exceptions;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based generic provider for accessing to data
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class DataAccess<T> : NHibernateSession, IDataAccess<T>
    {
        /// <summary>
        /// The session is fetched once here and kept as the external session, so all later calls on
        /// this instance use it.
        /// </summary>
        public DataAccess():base(NHibernateSessionManager.Instance.GetSession())
        {
            
        }
        
        #region IDataAccess<T> Members

        /// <summary>
        /// NHibernate's Get loads by primary key and returns null when no row matches.
        /// </summary>
        public T Select(object id)
        {
          return GetDefaultSession().Get<T>(id);
        
        }

        /// <summary>
        /// Criteria with no restrictions, so every row of T's mapped table is loaded.
        /// </summary>
        public IList<T> GetAll()
        {
            ICriteria crt = GetDefaultSession().CreateCriteria(typeof(T));
            return crt.List<T>();
        }

        /// <summary>
        /// All invalid properties are collected and thrown together before any transaction starts,
        /// so a validation failure needs no rollback.
        /// </summary>
        void Validate(T entity)
        {
            List<PropertyException> invalidProps = Melvolin.Core.Validation.AttributeValidator.InvalidProperties(entity);

            if (invalidProps.Count > 0)
                throw new GlobalPropertyException(invalidProps);
        }

        public T Insert(T entity)
        {
            Validate(entity);
            CheckTransactionBegins();
            try
            {
                GetDefaultSession().Save(entity);
                // Commits only if this call began the transaction and no batch is open; between
                // BeginTransaction and CommitTransaction the save waits for the batch commit.
                CheckTransactionEnds();
            }
           catch(Exception ex)            
           {
               RollbackTransaction();
               throw new InsertDataException<T>(ex);
           }       
            return entity;
        }

      

        public T Update(T entity)
        {
             Validate(entity);
             CheckTransactionBegins();
            try
            {
                GetDefaultSession().Update(entity);
                CheckTransactionEnds();
            }
             catch (Exception ex)
             {
                 RollbackTransaction();
                throw new UpdateDataException<T>(ex);
             }       
            return entity;
        }

        public T Save(T entity)
        {
            Validate(entity);
            CheckTransactionBegins();
            try
            {
                // Merge persists a copy, which is returned in place of the argument.
                entity = (T)GetDefaultSession().Merge((object)entity);
                CheckTransactionEnds();
            }
            catch (Exception ex)
            {
                RollbackTransaction();
                throw new SaveDataException<T>(ex);
            }
           return entity;
        }
        /// <summary>
        /// Delete skips validation but otherwise follows the same transaction and rollback pattern.
        /// </summary>
        public void Delete(T entity)
        {
             CheckTransactionBegins();
           try
           {
               GetDefaultSession().Delete(entity);
               CheckTransactionEnds();
           }
           catch (Exception ex)
           {
               RollbackTransaction();
               throw new DeleteDataException<T>(ex);
           }       

           }
        
       

        /// <summary>
        /// Removes the entity from the session cache without a transaction; later changes to it are
        /// no longer tracked.
        /// </summary>
        public void Detach(T entity)
        {
            GetDefaultSession().Evict(entity);
        }


        #endregion
    }
}
