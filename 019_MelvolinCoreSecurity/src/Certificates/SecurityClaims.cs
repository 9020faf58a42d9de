/*
 * Claim key names under which Token stores its values and TokenValidator looks them up.
 */
namespace Melvolin.Core.Security.Certificates
{
    public sealed class SecurityClaims
    {
        public const string ISSUER = "issuer";
        public const string TOKEN_KEY = "key";        
        public const string CREATION_DATE = "startdate";
        public const string MIN_BEFORE_EXPIRATION = "minexp";
    }
}
