/*
 * Reads and replaces the stored CommonProperties record through the shared Db4ODataContext
 * singleton, which the constructor fetches once.
 */
using Braradex.Apps.Mapper.Model;

namespace Braradex.Apps.Mapper.Presenters
{
    public class CommonPropertiesPresenter
    {
        private readonly Db4ODataContext dataAccess = null;

        public CommonPropertiesPresenter()
        {
            this.dataAccess = Singleton<Db4ODataContext>.GetInstance();
        }

        public CommonProperties GetFirstProperties()
        {
            return this.dataAccess.GetFirstPropertyEntity();
        }


        /// <summary>
        /// Hands the whole config to InsertAndDeletePropertyEntity. The presenter does no checking
        /// of its own.
        /// </summary>
        public void SaveConfiguration(CommonProperties config)
        {
            dataAccess.InsertAndDeletePropertyEntity(config);
        }
    }
}
