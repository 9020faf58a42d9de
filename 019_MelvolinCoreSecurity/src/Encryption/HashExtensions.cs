/*
 * Byte helpers shared by hashing and encryption: UTF-8 encoding, element-wise array comparison and
 * lowercase hex rendering.
 */
using System;
using System.Linq;
using System.Text;

namespace Melvolin.Core.Security.Encryption
{
    public static class HashExtensions
    {
        public static byte[] ConvertToByteArray(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        public static bool IsEqualTo(this byte[] source, byte[] byteToCompare)
        {
            bool result = false;

            // Arrays of different length are unequal at once. Otherwise the loop stops at the
            // first differing byte, so i reaches the length only when every byte matches. Two
            // empty arrays compare equal.
            if (byteToCompare.Length == source.Length)
            {
                int i = 0;
                while (i < byteToCompare.Length && byteToCompare[i] == source[i])
                {
                    i += 1;
                }

                if (i == byteToCompare.Length)
                {
                    result = true;
                }
            }

            return result;
        }

        public static string ConvertToHexString(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in hash)
            {
                // Each byte becomes exactly two lowercase hex digits, for example 10 becomes "0a"
                // and 255 becomes "ff", so the output is always twice the input length.
                sb.Append(item.ToString("x2").ToLower());
            }

            return sb.ToString();
        }
    }
}
