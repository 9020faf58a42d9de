/*
 * Tests the mapper's settings store and trial check on a data folder set up just for this run. The
 * static constructor runs once, before the first test, so both tests share the same fresh folder.
 * Data saved by one test stays visible to the other within the run.
 */
using System;
using System.IO;
using Braradex.Apps.Mapper.Model;
using Braradex.Apps.Mapper.Presenters;
using Braradex.Apps.Mapper.Presenters.Licensing;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The mapper's settings store and trial check, with the per-user data folder pointed at a
    /// temporary folder.
    /// </summary>
    public class MapperStoreTests
    {
        static MapperStoreTests()
        {
            var home = Path.Combine(Path.GetTempPath(), "mapper-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        }

        [Fact]
        public void SavedSettingsAreReadBackAndASecondSaveReplacesTheFirst()
        {
            new CommonPropertiesPresenter().SaveConfiguration(new CommonProperties("srv1", "shop", "sa", "pw", "/tmp/out", "Shop", true, false));
            // A new presenter for each call means the value is read back from the store, not from
            // the instance that saved it.
            Assert.Equal("srv1", new CommonPropertiesPresenter().GetFirstProperties().ServidorBD);

            new CommonPropertiesPresenter().SaveConfiguration(new CommonProperties("srv2", "sales", "sa", "pw", "/tmp/out", "Sales", false, true));
            var read = new CommonPropertiesPresenter().GetFirstProperties();

            Assert.Equal("sales", read.BaseDatos);
            Assert.True(read.WithNhibernate);
            // One stored properties object after two saves shows that the second save replaced the
            // first.
            Assert.Single(new Db4ODataContext().GetAllProperties());

            // An object read through one container is deleted through another.
            Db4ODataContext.DeleteObject(read);
            Assert.Empty(new Db4ODataContext().GetAllProperties());
        }

        [Fact]
        public void TrialAuthorizesUntilARunIsRecordedPastItsDate()
        {
            // With no recorded execution the trial authorizes a run; once one execution is
            // registered it refuses.
            Assert.True(License.IsAutorizedExecution());

            License.RegisterExecution();

            Assert.Equal("myserial", Assert.Single(Db4ODataContext.GetAllExecutionTimes()).LicensingSerial);
            Assert.False(License.IsAutorizedExecution());
        }
    }
}
