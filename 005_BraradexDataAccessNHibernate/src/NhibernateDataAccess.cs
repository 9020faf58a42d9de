using Braradex.DataAccess.NHibernate.Session;
using NHibernate;

namespace Braradex.DataAccess.NHibernate
{
    /// <summary>
    /// Tracks whether this instance opened the current session transaction, so only that opener
    /// commits it.
    /// </summary>
    public class NhibernateDataAccess
    {
        private bool transactionBegins = false;
        private bool transactionBeginsBatch = false;

        protected void CheckTransactionBegins()
        {
            // A transaction already active on the shared session is left to whoever began it;
            // transactionBegins stays false and nothing is committed here.
            if (!NHSessionManager.Instance.Session.Transaction.IsActive)
            {
                NHSessionManager.Instance.Session.BeginTransaction();
                transactionBegins = true;
            }
        }

        protected void CheckTransactionEnds()
        {
            if (transactionBegins)
            {
                // Inside a batch opened by BeginTransaction, each single operation skips its
                // commit so all of them commit together.
                if (!transactionBeginsBatch)
                {
                    ISession session = NHSessionManager.Instance.Session;
                    // Flush before Commit so that pending changes are written inside this
                    // transaction.
                    session.Flush();
                    NHSessionManager.Instance.Session.Transaction.Commit();
                    transactionBegins = false;
                }
            }
        }

        /// <summary>
        /// Initiate Transaction for batch insert and updates
        /// </summary>
        public void BeginTransaction()
        {
            CheckTransactionBegins();
            // Marks a batch only if this call actually opened the transaction.
            transactionBeginsBatch = transactionBegins;
        }
        /// <summary>
        /// Commit Transaction for batch insert and updates
        /// </summary>
        public void CommitTransaction()
        {
            // Clearing the batch flag first lets CheckTransactionEnds perform the commit.
            transactionBeginsBatch = false;
            CheckTransactionEnds();
        }
        /// <summary>
        /// Rollback Transaction for batch insert and updates
        /// </summary>
        public void RollbackTransaction()
        {
            NHSessionManager.Instance.Session.Transaction.Rollback();
        }
    }
}
