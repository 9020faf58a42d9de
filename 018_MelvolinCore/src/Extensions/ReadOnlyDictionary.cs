/*
 * Wraps an existing dictionary in a read-only IDictionary view. Lookups, counts, copying and
 * enumeration go straight to the wrapped dictionary. Every mutating member is an explicit
 * interface implementation that throws NotSupportedException. The source is held by reference, so
 * changes made through it show up here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melvolin.Core.Extensions
{
    /// <summary>
    /// From http://msdn.microsoft.com/en-us/library/ms132474.aspx
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey,TValue>
    {
        IDictionary<TKey,TValue> _dictionary;

        public ReadOnlyDictionary(IDictionary<TKey,TValue> source)
        {
            _dictionary = source;
        }

        /// <summary>
        /// Re-yields each pair instead of returning the source's enumerator, so that enumerator
        /// object is never handed out.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey,TValue>> GetEnumerator()
        {
            foreach(var pair in _dictionary)
                yield return pair;
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public bool Contains(KeyValuePair<TKey,TValue> item)
        {
            return _dictionary.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey,TValue>[] array, int arrayIndex)
        {
            _dictionary.CopyTo(array, arrayIndex);
        }

        public TValue this[TKey key]
        {
            get { return _dictionary[key]; }
        }

        /// <summary>
        /// Keys and Values are snapshots copied into a list and wrapped read-only. They do not
        /// follow later changes to the source, and their own Add throws.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                var list = new List<TKey>(_dictionary.Keys);
                return new ReadOnlyCollection<TKey>(list);
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                var list = new List<TValue>(_dictionary.Values);
                return new ReadOnlyCollection<TValue>(list);
            }
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        /// <summary>
        /// Always true, so callers that check it before mutating avoid the throwing members.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }
        #region NOT SUPPORTED

        /// <summary>
        /// Mutators are reachable only through an IDictionary or ICollection reference, and there
        /// they throw.
        /// </summary>
        void IDictionary<TKey,TValue>.Add(TKey key, TValue value)
        {
            throw new NotSupportedException();
        }

        bool IDictionary<TKey,TValue>.Remove(TKey key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The interface indexer reads through the public indexer but rejects every write.
        /// </summary>
        TValue IDictionary<TKey,TValue>.this[TKey key]
        {
            get { return this[key];}
            set { throw new NotSupportedException(); }
        }

        void ICollection<KeyValuePair<TKey,TValue>>.Add(KeyValuePair<TKey,TValue> item)
        {
            throw new NotSupportedException();
        }

        bool ICollection<KeyValuePair<TKey,TValue>>.Remove(KeyValuePair<TKey,TValue> item)
        {
            throw new NotSupportedException();
        }

        void ICollection<KeyValuePair<TKey,TValue>>.Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Non-generic enumeration reuses the generic iterator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
