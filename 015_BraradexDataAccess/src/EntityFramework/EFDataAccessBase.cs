/*
 * Generic EF data access for one entity type. The constructor takes the shared DatabaseFactory,
 * fetches its context through the DataContext property and caches the entity set. Every write
 * method then saves immediately through that cached context. Reads go through the set with Find,
 * LINQ predicates or raw SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Braradex.DataAccess.Contracts;
using Braradex.DataAccess.EF;

namespace Braradex.DataAccess.EntityFramework
{
    public class EFDataAccessBase<T> : IDataAccessBase<T>, IDataTransaction where T : class
    {

        private EFDBContext dataContext;
        private DatabaseFactory databaseFactory;

        /// <summary>
        /// Property name read by reflection in Update's fallback to get the key value; defaults to
        /// Id.
        /// </summary>
        public string PrimaryKeyName;

        public IDbSet<T> EFCurrentEntities { get; internal set; }

        protected EFDataAccessBase()
        {
            PrimaryKeyName = "Id";
            databaseFactory = DatabaseFactory.Current;
            
            // Reading DataContext here fills the dataContext field, which the other methods then
            // use directly.
            EFCurrentEntities = DataContext.Set<T>();
        }

        protected EFDBContext DataContext
        {
            get { return dataContext ?? (dataContext = databaseFactory.Get()); }
        }

        public virtual void Insert(T entity)
        {
            EFCurrentEntities.Add(entity);
            dataContext.SaveChanges();
        }

        public virtual void Update(T entity)
        {
            try
            {
                EFCurrentEntities.Attach(entity);
                dataContext.Entry(entity).State = EntityState.Modified;
                dataContext.SaveChanges();
            }
            catch
            {
                // If attaching fails, for example because an entity with the same key is already
                // tracked, this finds the tracked copy by its key value and copies the incoming
                // values onto it.
                T tracked = EFCurrentEntities.Find(entity.GetType().GetProperty(PrimaryKeyName).GetValue(entity, null));
                dataContext.Entry(tracked).CurrentValues.SetValues(entity);
                dataContext.SaveChanges();
            }

        }

        public virtual void Delete(T entity)
        {
            EFCurrentEntities.Remove(entity);
            dataContext.SaveChanges();
        }

        public virtual void Delete(Expression<Func<T, bool>> where)
        {
            IEnumerable<T> objects = EFCurrentEntities.Where<T>(where).AsEnumerable();
            foreach (T obj in objects)
                EFCurrentEntities.Remove(obj);
            dataContext.SaveChanges();
        }

        public virtual T GetById(long id)
        {
            // Find checks tracked entities first and queries the database only if none matches; it
            // returns null when no row has that key.
            return EFCurrentEntities.Find(id);
        }

        public virtual T GetById(object id)
        {
            return EFCurrentEntities.Find(id);
        }

        public virtual IList<T> GetAll()
        {
            return EFCurrentEntities.ToList();
        }

        public virtual IEnumerable<T> GetMany(Expression<Func<T, bool>> where)
        {
            return EFCurrentEntities.Where(where).ToList();
        }

        public T Get(Expression<Func<T, bool>> where)
        {
            // Returns null when nothing matches.
            return EFCurrentEntities.Where(where).FirstOrDefault<T>();
        }

        public IEnumerable<T> ExecuteSQLQuery(string query, params object[] parameters)
        {
            // Runs raw SQL whose columns map to T; the query executes when the result is
            // enumerated.
            return dataContext.Database.SqlQuery<T>(query, parameters);
        }

        public IEnumerable<T> ExecuteSQLQuery(string query)
        {
            return dataContext.Database.SqlQuery<T>(query, new object[0]);
        }

        public void BeginTransaction()
        {

        }

        public void CommitTransaction()
        {

        }

        public void RollbackTransaction()
        {

        }

    }
}
