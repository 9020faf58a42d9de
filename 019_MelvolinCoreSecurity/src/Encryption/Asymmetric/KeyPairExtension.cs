/*
 * Creates a new RSA key of the given bit length and returns the private-parameter XML as
 * PrivateKey and the public-only XML as PublicKey.
 */
using System.Security;
using System.Security.Cryptography;

namespace Melvolin.Core.Security.Encryption.Asymmetric
{
    public static class KeyPairExtension
    {
        public static KeyPair Generate(int keyLength)
        {
            var rsa = new RSACryptoServiceProvider(keyLength);

            return new KeyPair(rsa.ToXmlString(true), rsa.ToXmlString(false));
        }
    }
}
