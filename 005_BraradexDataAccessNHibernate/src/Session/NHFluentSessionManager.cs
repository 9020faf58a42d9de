/*
 * Builds one process-wide session factory from the NHibernate configuration plus fluent mapping
 * classes found by reflection, and hands it to SharedSessionManager, which opens the shared
 * session from it. The factory is built on the first access to Instance, through Lazy. Because
 * Lazy keeps an exception thrown by its factory, a configuration or mapping error thrown then is
 * rethrown on every later access.
 */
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
    /// The shared session of the NHibernate configuration and the fluent mappings that the
    /// "MySection" entries name (MyValue1: the assembly, MyValue2: the namespace of its mapping
    /// classes).
    /// </summary>
    public sealed class NHFluentSessionManager : SharedSessionManager
    {
        private static readonly Lazy<NHFluentSessionManager> instance = new Lazy<NHFluentSessionManager>(() => new NHFluentSessionManager());

        private NHFluentSessionManager()
            : base(BuildSessionFactory())
        {
        }

        public static NHFluentSessionManager Instance
        {
            get { return instance.Value; }
        }

        private static ISessionFactory BuildSessionFactory()
        {
            return Fluently.Configure(new Configuration().Configure())
                .Mappings(m =>
                {
                    // For each configured entry, loads the named assembly and adds every
                    // non-abstract type in the named namespace that implements IMappingProvider.
                    // An entry whose assembly cannot be loaded fails the whole build.
                    foreach (Element item in Section.GetSection().MySettings)
                    {
                        // The namespace test is an exact match, so mapping classes in a child
                        // namespace of MyValue2 are not picked up.
                        var mappings = Assembly.Load(item.MyValue1).GetTypes()
                            .Where(t => t.Namespace == item.MyValue2 && !t.IsAbstract && typeof(IMappingProvider).IsAssignableFrom(t));
                        foreach (Type mapping in mappings)
                            m.FluentMappings.Add(mapping);
                    }
                })
                .BuildSessionFactory();
        }
    }
}
