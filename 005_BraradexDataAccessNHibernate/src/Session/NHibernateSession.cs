using NHibernate;
using NHibernate.Criterion;

namespace Braradex.DataAccess.NHibernate.Session
{
    /// <summary>
    /// Holds an optional caller-supplied session and falls back to the shared default session.
    /// </summary>
    public class NHibernateSession
    {

        /// <summary>
        /// Session provided by the user (the default session is used if none)
        /// </summary>
        protected ISession externalSession = null;

        /// <summary>
        /// Load current session (must be provided)
        /// </summary>
        /// <param name="session">Nhsession</param>
        public NHibernateSession(ISession session)
        {
            externalSession = session;
        }

        /// <summary>
        /// Load current session (must be provided)
        /// </summary>
        /// <param name="session">Nhsession</param>
        /// <param name="fluentMapping">With fluent mapping data?</param>
        public NHibernateSession(ISession session, bool fluentMapping)
        {
            // The fluentMapping flag is not read; this behaves the same as the single-argument
            // constructor.
            externalSession = session;
        }

        /// <summary>
        /// Load current session (or default session if none provided)
        /// </summary>
        /// <returns></returns>
        protected ISession GetDefaultSession()
        {
            // A null session passed to the constructor results in the shared default session being
            // used.
            if (externalSession == null)
            {
                return NHSessionManager.Instance.Session;
            }
            else
                return externalSession;
        }
    }
}
