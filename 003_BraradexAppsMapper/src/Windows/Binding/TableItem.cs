using System;

namespace Braradex.Apps.Mapper.Windows.Binding
{
    /// <summary>
    /// A table or view of the connected database, as the grid lists it.
    /// </summary>
    public class TableItem
    {
        public TableItem(string name, string owner, DateTime createDate, string kind)
        {
            Name = name;
            Owner = owner;
            CreateDate = createDate;
            Kind = kind;
        }

        public string Name { get; private set; }

        public string Owner { get; private set; }

        public DateTime CreateDate { get; private set; }

        /// <summary>
        /// TABLE or VIEW.
        /// </summary>
        public string Kind { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
