/*
 * Generic db4o store for objects of type T, kept in a file in the local application data folder.
 * Every public operation opens the container through OpenConnection, works on it, then calls
 * CloseDB, which closes it and clears the static cache so the next call opens the file again.
 * Static fields exist once per type argument, so each T has its own cached container on the same
 * file.
 */
using Db4objects.Db4o;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Braradex.Apps.Mapper.Model
{
    public class Db4ODataContextBase<T>
    {
        private static String database = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TempWin.db");
        private static IObjectContainer conn = null;
        private IObjectContainer container;

        public IObjectContainer db
        {
            get { return container; }
            set { container = value; }
        }

        public static IObjectContainer OpenConnection()
        {
            if (conn == null)
                conn = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), database);
            return conn;
        }

        public void CloseDB()
        {
            db.Close();
            conn = null;
        }

        public void OpenDB()
        {
            db = OpenConnection();
        }

        /// <summary>
        /// Any container left in db from an earlier call is closed before reopening.
        /// </summary>
        public void InsertEntity(T entity)
        {
            if (db != null)
                CloseDB();
            OpenDB();            
            db.Store(entity);
            CloseDB();
        }

        public void DeleteEntity(T entity)
        {
            OpenDB();
            // The entity was read through another, now closed container, so the stored objects
            // that match it are deleted.
            foreach (object item in db.QueryByExample(entity))
                db.Delete(item);
            CloseDB();
        }

        public T GetFirstEntity()
        {
            OpenDB();
            IList<T> result = db.Query<T>(typeof(T));
            T theProperties = result.FirstOrDefault();
            CloseDB();
            return theProperties;
        }

        public IList<T> GetAll()
        {
            OpenDB();
            // The result is read before CloseDB, and ToList copies it so the list outlives the
            // container.
            IList<T> result = db.Query<T>(typeof(T)).ToList();
            CloseDB();
            return result;
        }
    }
}
