/*
 * Packs a string dictionary into one string and unpacks it again. Each key and value is encrypted
 * with MSCrypt's fixed settings, written as "key-value", and the pairs are separated by '|'.
 * TranslateParam reverses BuildParam's format.
 */
using System;
using System.Collections.Generic;



namespace Braradex.Mvc.Security
{
    public static class DicParams
    {
        public static string BuildParam(Dictionary<string, string> dictionary)
        {
            string paramString = string.Empty;

            foreach (var param in dictionary) 
            {
                paramString += MSCrypt.MD5128Encryption(param.Key) + "-" + MSCrypt.MD5128Encryption(param.Value) + "|";
            }

            // Drops the trailing '|'; an empty dictionary yields an empty string.
            if (paramString.Length > 0)
                paramString = paramString.Substring(0, paramString.Length - 1);

            return paramString;
        }

        public static Dictionary<string, string> TranslateParam(string plaintext)
        {
            // Restores '+' characters that URL decoding turns into spaces, since Base64 output can
            // contain '+'.
            plaintext = plaintext.Replace(' ', '+');
            string[] pairs = plaintext.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            Dictionary<string, string> paramsList = new Dictionary<string, string>();

            foreach (var pair in pairs)
            {
                // The Base64 alphabet has no '-', so this split cleanly separates the encrypted
                // name from the encrypted value.
                string[] parts = pair.Split('-');

                string name = MSCrypt.MD5128Decryption(parts[0]);
                string value = MSCrypt.MD5128Decryption(parts[1]);

                // Add throws if two pairs decrypt to the same name.
                paramsList.Add(name, value);
            }

            return paramsList;
        }
    }
}
