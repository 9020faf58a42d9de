/*
 * Declares begin, commit and rollback operations for a data transaction.
 */
namespace Braradex.DataAccess.Contracts
{
    public interface IDataTransaction
    {
        void BeginTransaction();

        void CommitTransaction();

        void RollbackTransaction();
    }
}
