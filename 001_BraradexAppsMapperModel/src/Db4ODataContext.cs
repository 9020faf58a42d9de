/*
 * Stores and reads CommonProperties and ExecutionTimes objects in an embedded db4o file kept in
 * the local application data folder. Each data method opens its own container on that file through
 * GetDB, does one query, store or delete, and closes the container in a finally block, so no
 * container stays open between calls. OpenConnection instead caches a single container in a static
 * field and never closes it.
 */
using Db4objects.Db4o;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Braradex.Apps.Mapper.Model
{
    public class Db4ODataContext
    {
        private static string database = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TempWindowsHostOne.db");
        private static IObjectContainer conn = null;

        /// <summary>
        /// Returns the same cached container on every later call, since nothing in this class
        /// resets conn.
        /// </summary>
        public static IObjectContainer OpenConnection()
        {
            if (conn == null)
                conn = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), database);
            return conn;
        }

        private static IObjectContainer GetDB()
        {
            return Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), database);
        }

        /// <summary>
        /// Deletes all stored CommonProperties and then stores the given one, so after it returns
        /// the file holds only the given settings object.
        /// </summary>
        public void InsertAndDeletePropertyEntity(CommonProperties entity)
        {
            IObjectContainer db = GetDB();
            try
            {
                IObjectSet set = db.QueryByExample(typeof(CommonProperties));

                foreach (object item in set)
                {
                    db.Delete(item);
                }
            }
            finally
            {
                // Runs in finally, so the entity is stored and the container closed even if the
                // query or a delete throws.
                db.Store(entity);
                db.Close();
            }
        }

        public CommonProperties GetFirstPropertyEntity()
        {
            IObjectContainer db = GetDB();
            try
            {
                // Yields null when no CommonProperties is stored.
                return db.Query<CommonProperties>(typeof(CommonProperties)).FirstOrDefault();
            }
            finally
            {
                db.Close();
            }
        }

        public IList<CommonProperties> GetAllProperties()
        {
            IObjectContainer db = GetDB();
            try
            {
                // ToList copies the results into a list before the finally block closes the
                // container.
                IList<CommonProperties> result = db.Query<CommonProperties>(typeof(CommonProperties)).ToList();
                return result;
            }
            finally
            {
                db.Close();
            }
        }

        public static List<ExecutionTimes> GetAllExecutionTimes()
        {
            IObjectContainer db = GetDB();
            try
            {
                List<ExecutionTimes> result = db.Query<ExecutionTimes>(typeof(ExecutionTimes)).ToList();
                return result;
            }
            finally
            {
                db.Close();
            }
        }

        public static void DeleteObject(Object theObject)
        {
            IObjectContainer db = GetDB();
            try
            {
                // The object was read through another, now closed container, so the stored
                // objects that match it are deleted.
                foreach (object item in db.QueryByExample(theObject))
                    db.Delete(item);
            }
            finally
            {
                db.Close();
            }
        }

        public static void StoreObject(Object theObject)
        {
            IObjectContainer db = GetDB();
            try
            {
                db.Store(theObject);
            }
            finally
            {
                db.Close();
            }
        }
    }
}
