/*
 * Stores execution records and decides whether another run is allowed. It counts stored records
 * and compares the current time with a fixed cutoff from LimitsConstants.
 */
using System.Collections.Generic;
using System.Linq;
using Braradex.Apps.Mapper.Model;
using Braradex.Apps.Mapper.Presenters.Licensing;

namespace Braradex.Apps.Mapper.Presenters
{
    public class ExecutionTimesPresenter
    {
        private readonly Db4ODataContext dataAccess = null;
        public ExecutionTimesPresenter()
        {
            this.dataAccess = Singleton<Db4ODataContext>.GetInstance();
        }
              
        public void Save(ExecutionTimes entity)
        {
            // Uses the static StoreObject rather than the instance field.
            Db4ODataContext.StoreObject(entity);
        }

        public bool IsAutorizedExecution()
        {
              List<ExecutionTimes> result=Db4ODataContext.GetAllExecutionTimes();
              if (result !=null && result.Count()>0)
              {                  
                  // Strictly greater: with the limit at 100, the 101st stored record is the first
                  // to block.
                  if (result.Count() > LimitsConstants.NumberExecutions)
                  {
                      return false;
                  }
                  
                  // CompareTo returns 1 only when Now is later than the cutoff.
                  if (System.DateTime.Now.CompareTo(LimitsConstants.FinalDateExecution)==1)
                  {
                      return false;
                  }
              }
              // A null or empty list skips both checks, so the first run is always allowed.
              return true;
        }
    }
}
