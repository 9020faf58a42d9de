/*
 * Adds EncryptToString to any IEncryptor, Base64-encoding the byte output so it can travel as text
 * and be passed back to Decrypt.
 */
using System;
using Melvolin.Core.Security.Encryption.Asymmetric;

namespace Melvolin.Core.Security.Encryption
{
    public static class EncryptorExtension
    {
        public static string EncryptToString(this IEncryptor encryptor, string input, KeyPair keyPair)
        {
            var result = encryptor.Encrypt(input, keyPair);

            return Convert.ToBase64String(result);
        }

    }
}
