/*
 * Obsolete interface exposing a readable and writable object Identifier.
 */
using System;

namespace Melvolin.Core.BindExtensions
{
    [Obsolete]
    public interface IIdentifiable
    {
        object Identifier { get; set; }
    }
}
