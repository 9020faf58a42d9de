/*
 * Turn a string dictionary into a flat token string and back. ToTokenString writes each pair as
 * key=value followed by the separator, and escapes "=" and the separator inside values as |eq| and
 * |sep|. Parse splits the string and reverses those escapes. For example, {a: "x=1", b: null}
 * becomes "a=x|eq|1;b=;", and parsing that gives a = "x=1" and b = "".
 */
using System;
using System.Collections.Generic;

namespace Melvolin.Core.Extensions
{
    public static class DictionaryExtensions
    {
        ///<summary>
        /// This method creates a token string to be used to send server or clients simple messages
        /// serialize dictionary values
        ///</summary>
        public static string ToTokenString(this IDictionary<string, string> dictionary, string separator = ";")
        {
            string tokenString = string.Empty;
            foreach (var item in dictionary)
            {
                // A null or empty value is written as nothing after "=". Keys are written as they
                // are.
                string currentToken = string.Format("{0}={1}" + separator, item.Key, string.IsNullOrEmpty(item.Value) ? string.Empty : item.Value.Replace("=", "|eq|").Replace(separator, "|sep|"));
                tokenString += currentToken;
            }

            return tokenString;
        }

        public static void Parse(this IDictionary<string, string> dictionary, string tokenString, string separator = ";")
        {
            if (string.IsNullOrEmpty(tokenString))
                return;
            char[] caracteresSeparacion = { '=' };


            // Split on the separator's characters one at a time.
            var itemBlocks = tokenString.Split(separator.ToCharArray());
            if (itemBlocks.Length == 0)
                throw new Exception("Mal-formed token string, could not find block token");

            foreach (var itemBlock in itemBlocks)
            {
                // The trailing separator leaves an empty last block, which is skipped here.
                if (string.IsNullOrEmpty(itemBlock))
                    continue;

                var block = itemBlock.Split(caracteresSeparacion);
                if (block.Length < 2)
                    throw new Exception("Mal-formed certificate, could not find item token");

                // Repeated keys keep the last value, and keys not in the string are left
                // untouched. Any text after a second "=" in a block is dropped.
                dictionary[block[0]] = string.IsNullOrEmpty(block[1]) ? string.Empty : block[1].Replace("|eq|", "=").Replace("|sep|", separator);
            }
        }

        /// <summary>
        /// Copies each source pair, overwriting keys that already exist and keeping the rest.
        /// </summary>
        public static void CopyFrom(this IDictionary<string, string> dictionary, IDictionary<string, string> sourceDictionary)
        {
            foreach (var item in sourceDictionary)
            {
                dictionary[item.Key] = item.Value;
            }
        }
    }
}
