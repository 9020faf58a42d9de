/*
 * Binds the generic db4o operations to ExecutionTimes without adding members.
 */
using Db4objects.Db4o;

namespace Braradex.Apps.Mapper.Model
{
    public class ExecutionTimesDataContext : Db4ODataContextBase<ExecutionTimes>
    {
    }
}
