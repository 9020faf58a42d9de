/*
 * Holds configuration elements of type T and keys them by Name. The configuration system creates
 * each element through Activator.CreateInstance<T>, so T needs a public parameterless constructor.
 * GetByKey returns null for an unknown name, and GetByName throws KeyNotFoundException instead.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Melvolin.Core.Configuration
{
    public class GenericConfigCollection<T> : ConfigurationElementCollection where T : GenericConfigElement
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return Activator.CreateInstance<T>();
        }

        public T this[int index]
        {
            get { return BaseGet(index) as T; }

            set
            {
                // Any element already at this index is removed first, so the new one replaces it
                // instead of pushing it along.
                if (BaseGetKey(index) != null)
                {
                    BaseRemoveAt(index);
                }

                BaseAdd(index, value);
            }
        }

        public T GetByKey(string key)
        {
            // Scans in collection order, and the first element whose Name equals key
            // (case-sensitive) wins.
            foreach (T obj in this)
            {
                if (obj.Name.Equals(key))
                    return obj;
            }

            return default(T);
        }

        /// <summary>
        /// Gets itens of collection by key name
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        /// <exception cref="KeyNotFoundException">When couldnt find the key</exception>
        public T GetByName(string keyName)
        {
            var result = GetByKey(keyName);

            if (result == null)
                throw new KeyNotFoundException(string.Format("key named {0} was not found on configuration collection", keyName));

            return result;
        }

        /// <summary>
        /// Name is the element key, so the configuration system identifies entries by it when
        /// removing or handling duplicates.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            T obj = (T)element;
            return obj.Name;
        }
    }
}
