using System;
using NHibernate;
using NHibernate.Cfg;

namespace Braradex.DataAccess.NHibernate.Session
{
    /// <summary>
    /// Keeps one session factory and one shared session, opened again once it has been closed.
    /// </summary>
    public abstract class SharedSessionManager
    {
        private readonly ISessionFactory sessionFactory;
        private ISession session;

        protected SharedSessionManager(ISessionFactory sessionFactory)
        {
            this.sessionFactory = sessionFactory;
        }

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

    /// <summary>
    /// The shared session of the NHibernate configuration and its mapping files.
    /// </summary>
    public sealed class NHSessionManager : SharedSessionManager
    {
        private static readonly Lazy<NHSessionManager> instance = new Lazy<NHSessionManager>(() => new NHSessionManager());

        private NHSessionManager()
            : base(new Configuration().Configure().BuildSessionFactory())
        {
        }

        public static NHSessionManager Instance
        {
            get { return instance.Value; }
        }
    }
}
