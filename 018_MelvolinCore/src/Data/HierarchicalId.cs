/*
 * Integer-keyed version of the hierarchy types. HierarchicalIdEntity stores its code, its name and
 * the parent's integer id. HierarchicalIdData holds one entity and a list of child
 * HierarchicalIdData nodes, and AddChild adds to that list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Melvolin.Core.BindExtensions;


namespace Melvolin.Core.Data
{
    [DataContract]
    public class HierarchicalIdEntity : EntityIdBase
    {

        [DataMember]
        public virtual string Code { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual int ParentId { get; set; }
    }

    public class HierarchicalIdData : Bindable
    {
        HierarchicalIdEntity hierarchicalIdEntity;

        public HierarchicalIdData()
        {
            // Creating an entity here means a new node always holds a record, and its Id starts at
            // 0.
            this.HierarchicalIdEntity = new HierarchicalIdEntity();
        }

        public virtual HierarchicalIdEntity HierarchicalIdEntity
        {
            get { return hierarchicalIdEntity; }
            set { hierarchicalIdEntity = value; }
        }

        private List<HierarchicalIdData> items = new List<HierarchicalIdData>();

        public List<HierarchicalIdData> Items
        {
            // If the backing field is null, a new list is created on read. This getter and
            // AddChild share the same list.
            get
            {
                if(items == null)
                    items = new List<HierarchicalIdData>();
                return items;
            }
        }

        /// <summary>
        /// Children are appended in call order. Nothing checks that the child's ParentId matches
        /// this entity's Id.
        /// </summary>
        public void AddChild(HierarchicalIdData hierarchicalIdData)
        {
            items.Add(hierarchicalIdData);
        }
    }
}
