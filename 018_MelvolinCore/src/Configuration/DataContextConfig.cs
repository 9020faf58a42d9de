/*
 * Reads a configuration section whose contexts collection maps keys to DataContextElement entries,
 * each naming a namespace and an assembly. GetConfig loads the section through
 * ConfigurationManager. The parameterless form uses a fixed section name and throws when the
 * section is absent. The named form returns null when the section is absent. GetContext then looks
 * an entry up by key and rejects it when the key is unknown or the entry has a blank namespace or
 * assembly.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class DataContextConfig : ConfigurationSection
    {
        [ConfigurationProperty("contexts",
            IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(DataContextConfigCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public DataContextConfigCollection Contexts
        {
            get
            {
                return base["contexts"] as DataContextConfigCollection;
            }
        }

        public static DataContextConfig GetConfig()
        {
            var dataContexts = (DataContextConfig)ConfigurationManager.GetSection("Melvolin-datacontext-configuration");
            if (dataContexts == null)
                throw new Exception("could not find Melvolin.DataContexts section");
            return dataContexts;
        }

        public static DataContextConfig GetConfig(string sectionName)
        {
            return (DataContextConfig)ConfigurationManager.GetSection(sectionName);
        }

        public DataContextElement GetContext(string contextKeyName)
        {
            var item = Contexts.GetByKey(contextKeyName);

            if (item == null)
                throw new MissingFieldException(
                    string.Format("could not find configuration value for {0} contexts collection",
                        contextKeyName));

            // These checks run only after the key lookup succeeds, so an unknown key raises
            // MissingFieldException rather than either of these.
            if (string.IsNullOrEmpty(item.NamespaceName))
                throw new NullReferenceException(
                    string.Format("the namespace for item {0} could not be blank on context config.", item.Key));

            if (string.IsNullOrEmpty(item.AssemblyName))
                throw new NullReferenceException(
                    string.Format("the assembly for item {0} could not be blank on context config.", item.Key));

            return item;
        }
    }
}
