/*
 * Types for a tree keyed by string identities. HierarchicalGuidEntity is the data-contract record
 * with a code, a name and its parent's identity. HierarchicalGuidData wraps one such entity and
 * keeps a list of child wrappers, so callers build the tree by calling AddChild on each parent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Melvolin.Core.BindExtensions;



namespace Melvolin.Core.Data
{
    [DataContract]
    public class HierarchicalGuidEntity : EntityGuidBase
    {

        [DataMember]
        public virtual string Code { get; set; }
        [DataMember]
        public virtual string Name { get; set; }
        [DataMember]
        public virtual string ParentIdentity { get; set; }
    }

    public class HierarchicalGuidData : Bindable
    {
        HierarchicalGuidEntity hierarchicalGuidEntity;

        public HierarchicalGuidData()
        {
            // The wrapper starts with an empty entity, so HierarchicalGuidEntity is not null
            // unless the setter assigns null later.
            this.HierarchicalGuidEntity = new HierarchicalGuidEntity();
        }

        public virtual HierarchicalGuidEntity HierarchicalGuidEntity
        {
            get { return hierarchicalGuidEntity; }
            set { hierarchicalGuidEntity = value; }
        }

        private List<HierarchicalGuidData> items = new List<HierarchicalGuidData>();

        public List<HierarchicalGuidData> Items
        {
            // Recreates the list if the field is null. AddChild goes straight to the field, so
            // both reach the same list only while the field is set.
            get
            {
                if(items == null)
                    items = new List<HierarchicalGuidData>();
                return items;
            }
        }

        /// <summary>
        /// Appends without checking for duplicates or for ParentIdentity matching this node's
        /// entity.
        /// </summary>
        public void AddChild(HierarchicalGuidData hierarchicalGuidData)
        {
            items.Add(hierarchicalGuidData);
        }
    }
}
