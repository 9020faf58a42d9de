/*
 * Specializes GlobalException for a list of PropertyException, passing the list straight to the
 * base.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Exceptions
{
    public class GlobalPropertyException : GlobalException<PropertyException>
    {
        public GlobalPropertyException(List<PropertyException> exceptions)
            : base(exceptions)
        {
        }
    }
}
