/*
 * Plain data object recording two execution dates together with a machine name, user name, machine
 * address and a serial string. It is stored and listed through
 * Db4ODataContext.GetAllExecutionTimes and ExecutionTimesDataContext, which inherits the generic
 * db4o operations.
 */
using System;

namespace Braradex.Apps.Mapper.Model
{
    public class ExecutionTimes
    {
        private DateTime firstDateExecution;
        private DateTime lastDateExecution;
        private String localMachineName;
        private String userName;
        private String machineAddress;
        private String licensingSerial;

        /// <summary>
        /// Leaves both dates at DateTime.MinValue and the strings null until the properties are
        /// set.
        /// </summary>
        public ExecutionTimes()
        {
        }

        /// <summary>
        /// Copies each argument into its field unchanged; nothing checks that the first date
        /// precedes the last.
        /// </summary>
        public ExecutionTimes(DateTime firstDateExecution,DateTime lastDateExecution,string localMachineName,
            string userName, String machineAddress, string licensingSerial)
        {
            this.firstDateExecution = firstDateExecution;
            this.lastDateExecution = lastDateExecution;
            this.localMachineName = localMachineName;
            this.userName = userName;
            this.machineAddress = machineAddress;
            this.licensingSerial = licensingSerial;
        }

        /// <summary>
        /// The properties only read and write the fields, with no validation or conversion.
        /// </summary>
        public DateTime FirstDateExecution
        {
            get { return firstDateExecution; }
            set { firstDateExecution = value; }
        }
        public DateTime LastDateExecution
        {
            get { return lastDateExecution; }
            set { lastDateExecution = value; }
        }
        public String LocalMachineName
        {
            get { return localMachineName; }
            set { localMachineName = value; }
        }
        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public String MachineAddress
        {
            get { return machineAddress; }
            set { machineAddress = value; }
        }
        public String LicensingSerial
        {
            get { return licensingSerial; }
            set { licensingSerial = value; }
        }
    }
}
