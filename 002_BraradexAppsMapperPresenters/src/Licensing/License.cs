/*
 * Static entry points that record a run and ask whether running is allowed. Each creates a fresh
 * ExecutionTimesPresenter, which uses the singleton data context.
 */
using Braradex.Apps.Mapper.Model;

namespace Braradex.Apps.Mapper.Presenters.Licensing
{
    public static class License
    {
        public static void RegisterExecution()
        {
            ExecutionTimesPresenter executionTimesPresenter = new ExecutionTimesPresenter();
            // First and last execution times are the same moment. The other fields are fixed
            // literals.
            ExecutionTimes time = new ExecutionTimes() {FirstDateExecution = System.DateTime.Now, LastDateExecution = System.DateTime.Now, LicensingSerial = "myserial", LocalMachineName = "localname", MachineAddress = "address", UserName = "admin"};
            executionTimesPresenter.Save(time);
        }

        public static bool IsAutorizedExecution()
        {
            ExecutionTimesPresenter executionTimesPresenter = new ExecutionTimesPresenter();
            return executionTimesPresenter.IsAutorizedExecution();            
        }
    }
}
