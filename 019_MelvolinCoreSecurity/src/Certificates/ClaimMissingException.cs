/*
 * Exception whose message is built by passing a format string and the missing claim name to its
 * ParamsException base.
 */
using Melvolin.Core.Exceptions;

namespace Melvolin.Core.Security.Certificates
{
    public class ClaimMissingException : ParamsException
    {
        public ClaimMissingException(string claim)
            :base("claim {0} is missing on token", claim)
        { 
        }
    }
}
