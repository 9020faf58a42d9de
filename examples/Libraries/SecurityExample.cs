/*
 * Issues a token, turns it into a certificate and builds a second Token from that certificate. It
 * then checks the copy's expiry and validates the copy against the original's key and a list of
 * accepted issuers. Last, it prints a SHA-256 hash of a string as hex.
 */
using System;
using Melvolin.Core.Security.Certificates;
using Melvolin.Core.Security.Encryption;

namespace Examples
{
    public static class SecurityExample
    {
        public static void Run()
        {
            var token = new Token { Issuer = "example", MinBeforeExpiration = 5 };
            var certificate = token.ToCertificate();
            Console.WriteLine("certificate: " + certificate);

            var read = new Token(certificate);
            Console.WriteLine("read back: issuer " + read.Issuer + ", key " + read.TokenKey + ", expired " + read.IsExpired());
            // The key is taken from the issued token, not from the copy, so the check shows
            // whether the round trip through the certificate kept it.
            Console.WriteLine("valid for its issuer: " + new TokenValidator().IsValid(read, token.TokenKey, new TokenIssuers { "example" }));
            Console.WriteLine("sha256(\"abc\"): " + HashExtensions.ConvertToHexString(Hash.ComputeHash("abc", HashType.SHA256)));
        }
    }
}
