using System.Security;
using System.Security.Cryptography;

namespace Melvolin.Core.Security.Encryption.Asymmetric
{
    public static class KeyPairExtension
    {
        public static KeyPair Generate(int keyLength)
        {
            var rSACryptoServiceProvider = new RSACryptoServiceProvider(keyLength);

            return new KeyPair(rSACryptoServiceProvider.ToXmlString(true), rSACryptoServiceProvider.ToXmlString(false));
        }
    }
}
