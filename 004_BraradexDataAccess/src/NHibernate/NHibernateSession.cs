/*
 * Keeps the session given to the constructor and returns it from GetDefaultSession, or the
 * manager's shared session if it was null.
 */
using NHibernate;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Clase base para manejar sesiones NHibernate 
    /// </summary>
    public class NHibernateSession
    {
        protected ISession externalSession = null;

        public NHibernateSession(ISession session)
        {
            externalSession = session;
        }

        protected ISession GetDefaultSession()
        {
            if (externalSession == null)
            {
                // Fetched on each call, so a session reopened after CloseSession is returned.
                return NHibernateSessionManager.Instance.Session;
            }
            else
                return externalSession;
        }
    }
}
