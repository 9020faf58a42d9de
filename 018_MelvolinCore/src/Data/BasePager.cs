/*
 * DataContract pair of an item list and a Count. Count is never derived from Items, so callers
 * must set both themselves.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melvolin.Core.Data
{
    [DataContract]
    public class BasePager<T>
    {
        private int count;
        private List<T> items;

        [DataMember]
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        [DataMember]
        public List<T> Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
