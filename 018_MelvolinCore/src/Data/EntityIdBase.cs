/*
 * Base class for bindable entities keyed by an integer Id. The Id starts at 0, and setting it
 * raises a property-change notification.
 */
using Melvolin.Core.BindExtensions;
using System.Runtime.Serialization;

namespace Melvolin.Core.Data
{
    [DataContract]
    public abstract class EntityIdBase:Bindable
    {
        int id;

        public EntityIdBase()
        {
            this.id = 0;
        }

        [DataMember]
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                this.RaisePropertyChanged(p => p.Id);
            }
        }
    }
}
