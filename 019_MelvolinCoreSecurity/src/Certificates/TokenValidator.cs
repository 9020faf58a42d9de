/*
 * Validates tokens purely by claim lookup. The key claim must equal the expected key using an
 * ordinal, case-sensitive comparison. The three-argument overload also requires an issuer claim
 * that appears in the given list. A missing claim or a null issuer list yields false rather than
 * an exception.
 */
using System;
using System.Linq;

namespace Melvolin.Core.Security.Certificates
{
    public class TokenValidator
    {
        public bool IsValid(IToken token, string expectedKey)
        {
            if (!token.Claims.ContainsKey(SecurityClaims.TOKEN_KEY))
                return false;

            if (!String.Equals(token.Claims[SecurityClaims.TOKEN_KEY], expectedKey))
                return false;

            return true;
        }

        public bool IsValid(IToken token, string expectedKey, TokenIssuers issuers)
        {
            var result = IsValid(token, expectedKey);

            if (!result)
                return false;

            if (!token.Claims.ContainsKey(SecurityClaims.ISSUER))
                return false;

            string issuer = token.Claims[SecurityClaims.ISSUER];

            if (issuers == null)
                return false;

            // Each list entry is compared with the token's issuer by exact string equality, so
            // "Issuer" and "issuer" are different issuers.
            if (!issuers.Any(s => s.Equals(issuer)))
                return false;

            return true;
        }
    }
}
