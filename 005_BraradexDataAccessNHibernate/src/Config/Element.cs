/*
 * Describes one configuration entry with three required string attributes, MyKey, MyValue1 and
 * MyValue2. Each is read and written through the base indexer by its attribute name.
 */
using System.Configuration;

namespace Braradex.DataAccess.NHibernate.Config
{
    public class Element : ConfigurationElement
    {
        /// <summary>
        /// The same constant names both the attribute declaration and the indexer slot, so the two
        /// cannot drift apart.
        /// </summary>
        private const string ATTRIBUTE_MYKEY = "MyKey";
        private const string ATTRIBUTE_MYVALUE1 = "MyValue1";
        private const string ATTRIBUTE_MYVALUE2 = "MyValue2";

        /// <summary>
        /// A required attribute that is missing makes loading the configuration fail.
        /// </summary>
        [ConfigurationProperty(ATTRIBUTE_MYKEY, IsRequired = true, IsKey = true)]
        public string MyKey
        {
            get { return (string)this[ATTRIBUTE_MYKEY]; }
            set { this[ATTRIBUTE_MYKEY] = value; }
        }
        [ConfigurationProperty(ATTRIBUTE_MYVALUE1, IsRequired = true, IsKey = false)]
        public string MyValue1
        {
            get { return (string)this[ATTRIBUTE_MYVALUE1]; }
            set { this[ATTRIBUTE_MYVALUE1] = value; }
        }

        [ConfigurationProperty(ATTRIBUTE_MYVALUE2, IsRequired = true, IsKey = false)]
        public string MyValue2
        {
            get { return (string)this[ATTRIBUTE_MYVALUE2]; }
            set { this[ATTRIBUTE_MYVALUE2] = value; }
        }
    }
}
