/*
 * Holds BaseConfigElement entries for a configuration section, keyed by each entry's name field.
 * The configuration runtime creates entries through CreateNewElement and keys them through
 * GetElementKey, while the indexer and GetByName let code reach entries by position or by name.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class BaseConfigCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new BaseConfigElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((BaseConfigElement)element).name;
        }

        public BaseConfigElement this[int index]
        {
            get { return BaseGet(index) as BaseConfigElement; }
            // Any entry already at this index is removed first, so the new value replaces it
            // instead of pushing later entries along.
            set
            {
                if (BaseGetKey(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Linear scan with case-sensitive string equality that returns null when no entry has the
        /// name.
        /// </summary>
        public BaseConfigElement GetByName(string name)
        {
            foreach (BaseConfigElement item in this)
            {
                if (item.name.Equals(name))
                    return item;
            }
            return null;
        }
    }
}
