/*
 * Configuration element with a required name attribute. Reading a field through GetConfigField
 * throws InvalidConfigException when the attribute is missing or empty, instead of returning an
 * empty value.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class GenericConfigElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get
            {
                return GetConfigField("name");
            }
        }

        protected string GetConfigField(string configName)
        {
            string value = this[configName] as string;
            if (String.IsNullOrEmpty(value))
                throw new InvalidConfigException(configName);
            return value;
        }
    }
}
