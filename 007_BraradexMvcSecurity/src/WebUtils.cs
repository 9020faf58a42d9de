using System;
using System.Text.RegularExpressions;

namespace Braradex.Mvc.Security
{
    public static class WebUtils
    {
        public static string Encrypt(string param)
        {
            // The key, salt, hash, iteration, IV and size arguments must match Decrypt's call
            // exactly.
            string encoded = System.Web.HttpUtility.UrlEncode(MSCrypt.Encriptar(param,
                Braradex.Security.Encryption.ConstantsKey.PublicKey, "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER__", 256));
            // Decrypt restores only 00000 followed by lowercase 2b, 2f or 3d, matching
            // HttpUtility.UrlEncode's lowercase escapes.
            return encoded.Replace("%", "00000");
        }
        public static string Decrypt(string param)
        {
            // UrlEncode escapes only '+', '/' and '=' of the Base64 text, so only those escapes are
            // restored, and a zero just before one stays part of the text.
            param = Regex.Replace(param, "00000(2b|2f|3d)", "%$1");
            var decoded = System.Web.HttpUtility.UrlDecode(param);
            return MSCrypt.Desencriptar(decoded, Braradex.Security.Encryption.ConstantsKey.PublicKey, "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER__", 256);
        }
    }
}
