/*
 * Hashes UTF-8 text with a chosen algorithm by dispatching on HashType to a helper that creates a
 * new provider for each call. The digest lengths are MD5 16 bytes, SHA1 20, SHA256 32 and SHA512
 * 64. Passed to ConvertToHexString, these become 32, 40, 64 and 128 characters.
 */
using System;
using System.Security.Cryptography;

namespace Melvolin.Core.Security.Encryption
{
    public enum HashType
    { 
        MD5,
        SHA1,
        SHA256,
        SHA512
    }

    public static class Hash
    {
        public static byte[] ComputeHash(string text, HashType hashType)
        {
            switch (hashType)
            { 
                case HashType.MD5:
                    return GetMD5(text);

                case HashType.SHA1:
                    return GetSHA1(text);

                case HashType.SHA256:
                    return GetSHA256(text);

                case HashType.SHA512:
                    return GetSHA512(text);

                default:
                    // Reached only for values outside the four named members, such as an integer
                    // cast to HashType.
                    throw new Exception("Invalid hass type");
            }
        }

        private static byte[] GetMD5(string text)
        {
            byte[] bytes = HashExtensions.ConvertToByteArray(text);

            MD5 md5 = new MD5CryptoServiceProvider();

            return md5.ComputeHash(bytes);
        }

        private static byte[] GetSHA1(string text)
        {
            byte[] bytes = HashExtensions.ConvertToByteArray(text);
            SHA1 sha1 = new SHA1Managed();

            return sha1.ComputeHash(bytes);
        }

        private static byte[] GetSHA256(string text)
        {
            byte[] bytes = HashExtensions.ConvertToByteArray(text);
            SHA256 sha256 = new SHA256Managed();

            return sha256.ComputeHash(bytes);
        }

        private static byte[] GetSHA512(string text)
        {
            byte[] bytes = HashExtensions.ConvertToByteArray(text);
            SHA512 sha512 = new SHA512Managed();

            return sha512.ComputeHash(bytes);
        }
    }
}
