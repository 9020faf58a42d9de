using System;
using System.Linq;
using System.Reflection;
using Braradex.DataAccess.NHibernate.Config;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using NHibernate;
using NHibernate.Cfg;

namespace Braradex.DataAccess.NHibernate.Session
{
    /// <summary>
    /// Keeps one session factory, built from the NHibernate configuration and the fluent mappings
    /// that the "MySection" entries name (MyValue1: the assembly, MyValue2: the namespace of its
    /// mapping classes), and one shared session.
    /// </summary>
    public sealed class NHFluentSessionManager
    {
        private static NHFluentSessionManager instance = null;
        private static readonly object padlock = new object();

        private readonly ISessionFactory sessionFactory;
        private ISession session;

        private NHFluentSessionManager()
        {
            sessionFactory = Fluently.Configure(new Configuration().Configure())
                .Mappings(m =>
                {
                    foreach (Element item in Section.GetSection().MySettings)
                    {
                        var mappings = Assembly.Load(item.MyValue1).GetTypes()
                            .Where(t => t.Namespace == item.MyValue2 && !t.IsAbstract && typeof(IMappingProvider).IsAssignableFrom(t));
                        foreach (Type mapping in mappings)
                            m.FluentMappings.Add(mapping);
                    }
                })
                .BuildSessionFactory();
        }

        public static NHFluentSessionManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new NHFluentSessionManager();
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
