namespace Melvolin.Core.Data
{
    /// <summary>
    /// Calls on one connection: Begin must succeed before Commit or Rollback.
    /// </summary>
    public interface IDataTransaction
    {
        /// <summary>
        /// Moves the connection-in-use to a "started transaction" state
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Commits an existing transaction on the connection-in-use
        /// Requires that a transaction has been successfully started
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Rolls-back an existing transaction on the connection-in-use
        /// Requires that a transaction has been successfully started
        /// </summary>
        void RollbackTransaction();
    }
}
