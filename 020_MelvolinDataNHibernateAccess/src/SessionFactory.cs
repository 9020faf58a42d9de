using NHibernate;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based generic session factory for all data access object provider
    /// </summary>
    public class SessionFactory
    {
        /// <summary>
        /// Returns the session bound to the calling thread, opening one on first use; repeated
        /// calls on one thread give the same session.
        /// </summary>
        public static ISession GetDefaultSession()
        {
            return NHibernateSessionManager.Instance.GetSession();
        }
    }
}
