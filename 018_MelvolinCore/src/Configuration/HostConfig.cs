/*
 * Configuration section with two collections, settings and assemblies, each made of
 * BaseConfigCollection entries that are written with add, clear and remove elements.
 */
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class HostConfig : ConfigurationSection
    {
        [ConfigurationProperty("settings", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(BaseConfigCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public BaseConfigCollection Settings
        {
            get
            {
                return base["settings"] as BaseConfigCollection;
            }
        }

        [ConfigurationProperty("assemblies", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(BaseConfigCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public BaseConfigCollection Assemblies
        {
            get
            {
                return base["assemblies"] as BaseConfigCollection;
            }
        }

        /// <summary>
        /// Looks up the section registered under the given name. If no section has that name,
        /// GetSection returns null and so does this method; a section of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public static HostConfig GetConfig(string name)
        {
            return (HostConfig)ConfigurationManager.GetSection(name);
        }
    }
}
