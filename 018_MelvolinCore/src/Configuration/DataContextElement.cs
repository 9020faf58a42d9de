/*
 * Maps a configuration element with three required string attributes: a key, a namespace and an
 * assembly name. If any is missing, the configuration system raises an error when the element is
 * loaded.
 */
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class DataContextElement : ConfigurationElement
    {
        [ConfigurationProperty("key", IsRequired = true)]
        public string Key
        {
            get { return base["key"] as string; }
        }

        [ConfigurationProperty("namespace", IsRequired = true)]
        public string NamespaceName
        {
            get { return base["namespace"] as string; }
        }

        [ConfigurationProperty("assembly", IsRequired = true)]
        public string AssemblyName
        {
            get { return base["assembly"] as string; }
        }
    }
}
