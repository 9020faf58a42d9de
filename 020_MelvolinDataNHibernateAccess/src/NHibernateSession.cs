using NHibernate;
using Melvolin.Core.Data;


namespace Melvolin.Data.NHibernateAccess
{
    /// <summary>
    /// @MELVOLIN-based components for accessing data sources
    /// </summary>
    public class NHibernateSession : IDataAccess, IDataTransaction
    {
        /// <summary>
        /// When null, every call falls back to the thread's session from the manager.
        /// </summary>
        protected ISession externalSession = null;

        /// <summary>
        /// Set only when this object itself started the transaction, so a transaction begun
        /// elsewhere is never committed here.
        /// </summary>
        private bool transactionBegins = false;
        /// <summary>
        /// While true, per-operation commits are held back until CommitTransaction ends the batch.
        /// </summary>
        private bool transactionBeginsBatch = false;

        public NHibernateSession(ISession session)
        {
            this.externalSession = session;
        }

        protected ISession GetDefaultSession()
        {
            if (this.externalSession==null)
            {
                return NHibernateSessionManager.Instance.GetSession();
            }
            else 
                return externalSession;
        }

        /// <summary>
        /// Starts a transaction only when none is active; if one already runs, transactionBegins
        /// stays unchanged and this object will not commit it.
        /// </summary>
        protected void CheckTransactionBegins()
        {
            if (!GetDefaultSession().Transaction.IsActive)
            {
                // An external session gets its own transaction; otherwise the thread's session
                // gets the manager's.
                if (this.externalSession != null)
                    this.externalSession.BeginTransaction();
                else
                    NHibernateSessionManager.Instance.BeginTransaction();
                transactionBegins = true;

            }
        }

        protected void CheckTransactionEnds()
        {
            if (transactionBegins && !transactionBeginsBatch)
            {
                ISession session = GetDefaultSession();
                // Flush is required first because the manager sets FlushMode.Never, so nothing
                // would be written otherwise.
                session.Flush();
                if (this.externalSession != null)
                    this.externalSession.Transaction.Commit();
                else
                    NHibernateSessionManager.Instance.CommitTransaction();
                // Only the thread's own session is closed and disposed; an externally supplied
                // session stays open for its owner.
                if (this.externalSession == null)
                {
                    //Nhibernte cannot work with connection pooled in opencs, because open close does not use actual connection
                    session.Close();
                    session.Dispose(); 
                    // Clears the manager's thread slot, so the next call opens a new session.
                    NHibernateSessionManager.Instance.CloseSession();
                }
                transactionBegins = false;
            }
        }


        public void BeginTransaction()
        {
            CheckTransactionBegins();
            // Marks a batch only if this call actually opened the transaction; otherwise the batch
            // flag stays false.
            transactionBeginsBatch = transactionBegins;
        }

        public void CommitTransaction()
        {
            transactionBeginsBatch = false;
            CheckTransactionEnds();

        }

        public void RollbackTransaction()
        {
            // An external session's own transaction is rolled back first.
            if (this.externalSession != null && this.externalSession.Transaction.IsActive)
                this.externalSession.Transaction.Rollback();
            // Also closes the thread session through the manager, so later calls open a fresh one.
            NHibernateSessionManager.Instance.RollbackTransaction();
            transactionBegins = false;
            transactionBeginsBatch = false;

        }
    


    }
}
