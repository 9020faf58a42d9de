/*
 * Extends the obsolete IEnumHandler with the typed enum value itself.
 */
using System;

namespace Melvolin.Core.Reflection
{
    [Obsolete("This interface will be deleted next version")]
    public interface IEnumHandler<T> : IEnumHandler
    {
        T Value { get; set; }
    }
}
