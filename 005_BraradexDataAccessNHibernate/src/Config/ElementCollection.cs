/*
 * Holds the configuration entries, keyed by MyKey, and lets callers look them up by key or by
 * position.
 */
using System.Configuration;

namespace Braradex.DataAccess.NHibernate.Config
{
    public class ElementCollection : ConfigurationElementCollection
    {
        public ElementCollection()
        {
            // Child tags must be named MySettings instead of the default add tag.
            AddElementName = "MySettings";
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Element)element).MyKey;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Element();
        }

        public Element this[string key]
        {
            // Returns null when no entry has this key.
            get { return BaseGet(key) as Element; }
        }

        public Element this[int index]
        {
            get { return BaseGet(index) as Element; }
        }
    }
}
