/*
 * Exception thrown for expired tokens, with a fixed generic message and no arguments.
 */
using Melvolin.Core.Exceptions;

namespace Melvolin.Core.Security.Certificates
{
    public class TokenExpiredException : ParamsException
    {
        public TokenExpiredException()
            : base("Invalid token.")
        {
        }
    }
}
