/*
 * List of accepted issuer names that starts with the undefined issuer, so tokens keeping the
 * default issuer pass issuer checks.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Security.Certificates
{
    public class TokenIssuers:List<string>
    {
        public TokenIssuers()
        {
            this.Add(Token.ISSUER_UNDEFINED);
        }
    }
}
