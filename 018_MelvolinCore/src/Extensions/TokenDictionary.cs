/*
 * String-to-string dictionary that converts to and from a single token string through
 * DictionaryExtensions, using a separator that defaults to ';'.
 */
using System.Collections.Generic;

namespace Melvolin.Core.Extensions
{
    public class TokenDictionary : Dictionary<string, string>
    {
        private char[] defSeparator;
        private string stringSeparator;

        public TokenDictionary()
            : this(new char[] { ';' })
        {

        }

        public TokenDictionary(char[] separator)
        {
            defSeparator = separator;
            // The separator characters are joined in order, so { ';', ',' } becomes ";,", which is
            // what ToString and Parse pass on.
            stringSeparator = new string(defSeparator);
        }

        public override string ToString()
        {
            return this.ToTokenString(stringSeparator);
        }

        public void Parse(string text)
        {
            DictionaryExtensions.Parse(this, text, stringSeparator);
        }
    }
}
