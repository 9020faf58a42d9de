/*
 * Tests a string against a phrase in which * matches any run of characters and ? matches exactly
 * one character, case-insensitively by default.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melvolin.Core.Extensions
{
    public static class StringExtensions
    {
        public static bool MatchWilcard(this string value, string searchPhrase, bool isCaseSensitive = false)
        {
            if(searchPhrase.Contains("*") || searchPhrase.Contains("?"))
            {
                var regexOptions = RegexOptions.Compiled;
                if (!isCaseSensitive)
                    regexOptions |= RegexOptions.IgnoreCase;

                // Every other character of the phrase is matched literally, and the pattern must
                // match the whole value.
                Regex regex = new Regex(
                    "^" + Regex.Escape(searchPhrase).Replace(@"\*", ".*").Replace(@"\?", "(.{1,1})") + "$", regexOptions);

              
                return regex.IsMatch(value);
            }

            // A phrase with no wildcard is compared as a whole string.
            return String.Compare(value, searchPhrase, !isCaseSensitive) == 0;
        }
    }
}
