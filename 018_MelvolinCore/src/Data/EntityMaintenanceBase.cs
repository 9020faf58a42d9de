/*
 * Base for services that pass each entity operation straight through to the dataAccess field. A
 * subclass must call InitializeDataAccess before using any other member, since every method
 * dereferences that field. Save, Insert, Update and Delete are virtual, so subclasses can wrap
 * extra steps around the call.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melvolin.Core.Data
{
    public abstract class EntityMaintenanceBase<TEntity, TDataAccess> 
        where TDataAccess : IDataAccess<TEntity>
        where TEntity: class 
    {
        protected TDataAccess dataAccess;

        protected void InitializeDataAccess(TDataAccess newDataAccess)
        {
            this.dataAccess = newDataAccess;
        }

        public virtual TEntity Save(TEntity entity)
        {
                return dataAccess.Save(entity);
        }

        public virtual TEntity Insert(TEntity entity)
        {
            return dataAccess.Insert(entity);
        }

        public virtual TEntity Update(TEntity entity)
        {
            return dataAccess.Update(entity);
        }

        public virtual void Delete(TEntity entity)
        {
            dataAccess.Delete(entity);
        }

        /// <summary>
        /// Loads the entity by id first and then deletes the loaded instance, making two
        /// data-access calls.
        /// </summary>
        public void DeleteById(object Id)
        {
            this.dataAccess.Delete(this.dataAccess.Select(Id));
        }

        public TEntity Get(object Id)
        {
            return this.dataAccess.Select(Id);
        }

        public List<TEntity> GetAll()
        {
            return this.dataAccess.GetAll().ToList();
        }
    }
}
