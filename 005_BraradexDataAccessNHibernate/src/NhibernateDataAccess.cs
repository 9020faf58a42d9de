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
        /// <summary>
        /// The session that the data access works on, whose transaction these methods handle.
        /// </summary>
        protected ISession session;
        private bool transactionBegins = false;
        private bool transactionBeginsBatch = false;

        protected void CheckTransactionBegins()
        {
            // A transaction already active on the session is left to whoever began it;
            // transactionBegins stays false and nothing is committed here.
            if (!session.Transaction.IsActive)
            {
                session.BeginTransaction();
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
                    // Flush before Commit so that pending changes are written inside this
                    // transaction.
                    session.Flush();
                    session.Transaction.Commit();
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
            session.Transaction.Rollback();
            transactionBegins = false;
            transactionBeginsBatch = false;
        }
    }
}
