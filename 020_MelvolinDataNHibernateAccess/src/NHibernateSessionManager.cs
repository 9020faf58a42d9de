/*
 * Holds one NHibernate session factory and hands out a shared session and transaction, stored in
 * ThreadingContext under fixed keys. GetSession opens a session on first use and returns the
 * stored one after that. BeginTransaction starts a transaction on that session and stores it.
 * CommitTransaction and RollbackTransaction end the transaction and clear its slot. A rollback
 * also closes and clears the session, so the next GetSession opens a fresh one, while NewSession
 * bypasses the stored slot entirely.
 */
using System.Linq;
using NHibernate;
using NHibernate.Cache;
using System.Threading;
using Melvolin.Utils.Threading;
using System.Data;

namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based components for accessing data sources
    /// </summary>
    public sealed class NHibernateSessionManager
    {
        #region Thread-safe, lazy Singleton



        private static NHibernateSessionManager instance = null;
        private static readonly object padlock = new object();

        public static NHibernateSessionManager Instance
        {
            get
            {
                // Every access takes the lock, so only one instance is created. If construction
                // throws, instance stays null and the next access tries again.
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

        NHibernateSessionManager()
        {
            InitSessionFactory();
        }

        /// <summary>
        /// Builds the session factory from the NHibernate configuration.
        /// </summary>
        void InitSessionFactory()
        {
            NHibernate.Cfg.Configuration configuration = new NHibernate.Cfg.Configuration();
            // Configure reads NHibernate's default configuration source; the factory is built
            // once, in the constructor.
            sessionFactory = configuration.Configure()
                        .BuildSessionFactory();
        }

        /// <summary>
        /// Allows you to register an interceptor on a new session.  This may not be called if there is already
        /// an open session attached to the current thread.
        /// </summary>
        public void RegisterInterceptor(IInterceptor interceptor)
        {
            ISession session = ThreadSession;

            // Only an open stored session blocks registration; a closed one does not.
            if (session != null && session.IsOpen)
            {
                throw new CacheException(@"You cannot register an interceptor once a session has already been opened");
            }

            // Opens and stores a session with the interceptor, so later GetSession calls return
            // that session.
            GetSession(interceptor);
        }

        public ISession GetSession()
        {
            return GetSession(null);
        }

        ISession GetSession(IInterceptor interceptor)
        {
            ISession session = ThreadSession;
           
            if (session == null)
            {
                if (interceptor != null)
                {
                    session = sessionFactory.OpenSession(interceptor);
                }
                else
                {
                    session = sessionFactory.OpenSession();
                }
                ThreadSession = session;
            }
         
            // Set on every call, including for a reused session. Changes reach the database only
            // on an explicit Flush, such as the one in CheckTransactionEnds.
            session.FlushMode = FlushMode.Never;

            return session;
        }


        /// <summary>
        /// Not stored in the context; the caller owns this session and must close it.
        /// </summary>
        public ISession NewSession()
        {
            return sessionFactory.OpenSession();
        }

        public ISession NewSession(IDbConnection conn)
        {
            // The connection must be a DbConnection; any other IDbConnection fails the cast.
            return sessionFactory.OpenSession((System.Data.Common.DbConnection)conn);
        }
        

        /// <summary>
        /// The slot is cleared before closing, so it is empty even if Close throws.
        /// </summary>
        public void CloseSession()
        {
            ISession session = ThreadSession;
            ThreadSession = null;
            if (session != null && session.IsOpen)
            {
                 session.Close();
            }
        }

        /// <summary>
        /// Does nothing when a transaction is already stored, even one that has ended; only Commit
        /// or Rollback clear the slot.
        /// </summary>
        public void BeginTransaction()
        {
            ITransaction tx = ThreadTransaction;
            if (tx == null)
            {
                tx = GetSession().BeginTransaction();
                ThreadTransaction = tx;
            }
        }

        public void CommitTransaction()
        {
            ITransaction tx = ThreadTransaction;
            try
            {
                // Nothing happens when no transaction is stored or it has already ended. The slot
                // is cleared only after a successful commit.
                if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
                {
                    tx.Commit();
                    ThreadTransaction = null;
                }
            }
            catch (HibernateException ex)
            {
                // A failed commit is rolled back, which also closes the session, before the
                // exception propagates.
                RollbackTransaction();
                throw ex;
            }
            
        }

        public void RollbackTransaction()
        {
            ITransaction tx = ThreadTransaction;
            try
            {               
                // Cleared first, so even a failing rollback leaves no stale transaction behind.
                ThreadTransaction = null;
                if (tx != null && !tx.WasCommitted && !tx.WasRolledBack)
                {
                    tx.Rollback();
                }
               
            }
            catch (HibernateException ex)
            {
                throw ex;
            }
            finally
            {
                // Every rollback, successful or not, ends with the stored session closed and its
                // slot cleared.
                CloseSession();
            }
        }

        ITransaction ThreadTransaction
        {
            get { return (ITransaction)ThreadingContext.GetData(TRANSACTION_KEY); }

            set { ThreadingContext.SetData(TRANSACTION_KEY, value); }

        }

        /// <summary>
        /// Returns the ThreadSession for this application
        /// </summary>
        ISession ThreadSession
        {
            get {
                return (ISession)ThreadingContext.GetData(SESSION_KEY);
            }
            set
            {
                ThreadingContext.SetData(SESSION_KEY, value);
            }
        }

        /// <summary>
        /// On finalization, any stored open session is closed.
        /// </summary>
        ~NHibernateSessionManager()
        {
           CloseSession(); 
        }

        #endregion

        #region Private members

        /// <summary>
        /// Keys of the two context slots; the session and transaction are read and written only
        /// through these.
        /// </summary>
        private const string SESSION_KEY = "THREAD_SESSION";

        private const string TRANSACTION_KEY = "THREAD_TRANSACTION";

        private ISessionFactory sessionFactory;      

        #endregion
    }
}
