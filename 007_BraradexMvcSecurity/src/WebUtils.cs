using System;

namespace Braradex.Mvc.Security
{
    public static class WebUtils
    {
        public static string Encrypt(string param)
        {
            string enc1 = System.Web.HttpUtility.UrlEncode(MSCrypt.Encriptar(param,
                Braradex.Security.Encryption.ConstantsKey.PublicKey, "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER__", 256));
            string enc2 = enc1.Replace("%", "00000");
            return enc2;
        }
        public static string Decrypt(string param)
        {
            param = param.Replace("00000", "%");
            var enc = System.Web.HttpUtility.UrlDecode(param);
            return MSCrypt.Desencriptar(enc, Braradex.Security.Encryption.ConstantsKey.PublicKey, "SALT_PLACEHOLDER", "SHA1", 2, "IV_PLACEHOLDER__", 256);
        }
    }
}
