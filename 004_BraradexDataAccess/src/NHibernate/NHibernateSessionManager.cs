using NHibernate;
using NHibernate.Cfg;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Mantains a single instance of Session and SessionFactory
    /// </summary>
    public sealed class NHibernateSessionManager
    {
        /// <summary>
        /// The shared session is opened once and reused by every caller of Session until
        /// CloseSession closes it; the next caller then opens a new one.
        /// </summary>
        private ISession session;
        private ISessionFactory sessionFactory;

        #region Thread-safe, lazy Singleton

        private static NHibernateSessionManager instance = null;
        private static readonly object padlock = new object();

        public static NHibernateSessionManager Instance
        {
            get
            {
                // The lock makes the null check and the construction atomic, so concurrent first
                // calls still build a single factory.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new NHibernateSessionManager();
                    }
                    return instance;
                }
            }
        }

        private NHibernateSessionManager()
        {
            InitSessionFactory();
        }

        private void InitSessionFactory()
        {
            var configuration = new Configuration();
            // Configure reads the default NHibernate configuration, so the singleton cannot be
            // created without it.
            sessionFactory = configuration.Configure().BuildSessionFactory();
        }

        #endregion

        public ISession Session
        {
            get { return GetSession(); }
        }

        /// <summary>
        /// Obtener sesion
        /// </summary>
        private ISession GetSession()
        {
            lock (padlock)
            {
                if (session == null)
                {
                    session = sessionFactory.OpenSession();
                }
            }
            // FlushMode.Never means changes on the shared session reach the database only through
            // an explicit Flush.
            session.FlushMode = FlushMode.Never;
            return session;
        }

        /// <summary>
        /// Obtener nueva sesion
        /// </summary>
        public ISession NewSession()
        {
            // Each call opens an independent session that the caller owns and must close;
            // CloseSession never touches it.
            return sessionFactory.OpenSession();
        }

        /// <summary>
        /// Crear una sesion mediante una conexion enviada
        /// </summary>
        public ISession NewSession(System.Data.IDbConnection conn)
        {
            return sessionFactory.OpenSession((System.Data.Common.DbConnection)conn);
        }

        public void CloseSession()
        {
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
            session = null;
        }

        /// <summary>
        /// The finalizer only closes the shared session, and only when it is still open.
        /// </summary>
        ~NHibernateSessionManager()
        {
            CloseSession();
        }
    }
}
