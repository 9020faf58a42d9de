/*
 * Obsolete contract that CustomReflection fills for each enum field: id, full name, field name.
 */
using System;

namespace Melvolin.Core.Reflection
{
    [Obsolete("This interface will be deleted next version")]
    public interface IEnumHandler
    {
        int EnumId { get; set; }

        string Name { get; set; }

        string Description { get; set; }
    }
}
