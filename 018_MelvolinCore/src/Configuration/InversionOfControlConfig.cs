/*
 * Configuration section registered as Melvolin-ioc-configuration, whose assemblies collection
 * accepts add, remove and clear items.
 */
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class InversionOfControlConfig : ConfigurationSection
    {
        [ConfigurationCollection(typeof(BaseConfigCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        [ConfigurationProperty("assemblies", IsDefaultCollection = false)]
        public BaseConfigCollection Assemblies
        {
            get { return base["assemblies"] as BaseConfigCollection; }
        }

        /// <summary>
        /// Returns null when the application configuration has no such section.
        /// </summary>
        public static InversionOfControlConfig GetConfig()
        {
            return (InversionOfControlConfig)System.Configuration.ConfigurationManager.GetSection("Melvolin-ioc-configuration");
        }
    }
}
