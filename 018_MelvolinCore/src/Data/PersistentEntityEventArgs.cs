/*
 * Event arguments carrying an entity of type T, set at construction and replaceable later.
 */
using System;

namespace Melvolin.Core.Data
{
    public class PersistentEntityEventArgs<T> : EventArgs
    {
        public T Entity { get; set; }

        public PersistentEntityEventArgs(T entity)
        {
            Entity = entity;
        }
    }
}
