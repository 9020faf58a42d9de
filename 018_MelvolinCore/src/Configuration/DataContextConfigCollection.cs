/*
 * Holds DataContextElement entries for a configuration section, keyed by each element's Key.
 * Entries are built through CreateNewElement and keyed through GetElementKey, and the indexer and
 * GetByKey give access by position or by key.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class DataContextConfigCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new DataContextElement();
        }

        public DataContextElement this[int index]
        {
            get { return BaseGet(index) as DataContextElement; }
            // Removes an existing entry at the index before adding, so assigning replaces the
            // entry in place.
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
        /// Walks the entries in order and returns the first whose Key equals the given key,
        /// compared case-sensitively, or null if none match.
        /// </summary>
        public DataContextElement GetByKey(string key)
        {
            foreach (DataContextElement item in this)
            {
                if (item.Key.Equals(key))
                    return item;
            }
            return null;
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DataContextElement)element).Key;
        }
    }
}
