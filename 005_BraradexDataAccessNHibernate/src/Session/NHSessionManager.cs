using NHibernate;
using NHibernate.Cfg;

namespace Braradex.DataAccess.NHibernate.Session
{
    /// <summary>
    /// Keeps one session factory, built from the NHibernate configuration and its mapping files,
    /// and one shared session.
    /// </summary>
    public sealed class NHSessionManager
    {
        private static NHSessionManager instance = null;
        private static readonly object padlock = new object();

        private readonly ISessionFactory sessionFactory;
        private ISession session;

        private NHSessionManager()
        {
            sessionFactory = new Configuration().Configure().BuildSessionFactory();
        }

        public static NHSessionManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new NHSessionManager();
                    return instance;
                }
            }
        }

        /// <summary>
        /// The shared session, opened again once it has been closed.
        /// </summary>
        public ISession Session
        {
            get
            {
                if (session == null || !session.IsOpen)
                    session = sessionFactory.OpenSession();
                return session;
            }
        }
    }
}
