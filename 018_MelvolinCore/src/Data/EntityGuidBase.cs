/*
 * Base class for bindable entities identified by a string Identity. Setting Identity raises a
 * property-change notification. Equality and hashing both follow Identity, so two instances with
 * the same identity compare equal, and so do two unsaved instances whose identities are both null.
 */
using System;
using Melvolin.Core.BindExtensions;
using System.Runtime.Serialization;

namespace Melvolin.Core.Data
{
    [DataContract]
    public abstract class EntityGuidBase:Bindable
    {
        string identity;

        [DataMember]
        public string Identity
        {
            get { return identity; }
            set {
                identity = value;
                this.RaisePropertyChanged(p => p.Identity);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // The as-cast lets instances of different subclasses compare equal when their
            // identities match.
            var other = obj as EntityGuidBase;
            if ((object)other == null) return false;
            return (Identity == other.Identity);
        }

        public override int GetHashCode()
        {
            return Identity == null ? 0 : Identity.GetHashCode();
        }

        /// <summary>
        /// A null or empty identity counts as unsaved.
        /// </summary>
        public bool IsUnSaved()
        {
            return (string.IsNullOrEmpty(identity));
        }

        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        public bool IsEqualTo(EntityGuidBase entityGuidBase)
        {
            return string.Equals(Identity,entityGuidBase.Identity);
        }
    }
}
