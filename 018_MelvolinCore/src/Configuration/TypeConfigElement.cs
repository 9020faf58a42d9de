/*
 * Named element that also needs a type attribute, which throws InvalidConfigException when read
 * empty.
 */
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class TypeConfigElement : GenericConfigElement
    {
        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeClass
        {
            get
            {
                return GetConfigField("type");
            }
            
        }
    }
}
