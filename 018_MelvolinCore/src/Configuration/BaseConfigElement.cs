/*
 * Maps a configuration element with a required name attribute and an optional value attribute;
 * ObjectFactory reads each configured assembly's name through it.
 */
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class BaseConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired=true)]
        public string name
        {
            get { return base["name"] as string;}
        }

        [ConfigurationProperty("value", IsRequired = false)]
        public string value
        {
            get { return base["value"] as string; }
        }
    }
}
