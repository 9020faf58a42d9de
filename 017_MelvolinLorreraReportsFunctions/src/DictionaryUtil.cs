/*
 * Turns a string map into "key=value;key=value" text and parses such text back into a map; the
 * round trip holds only while no key or value contains '=' or ';'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melvolin.Lorrera.Reports.Functions
{
    public class DictionaryUtil
    {
        public static string GetAsString(Dictionary<string,string> dictionary)
        {            
            StringBuilder sb = new StringBuilder();

            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                sb.Append(pair.Key).Append("=").Append(pair.Value).Append(";");
            }

            string returnvalue = sb.ToString();
            // TrimEnd removes every trailing ';', including any that ended the last value; an
            // empty map gives "".
            returnvalue = returnvalue.TrimEnd(';');
           
            return returnvalue;
        }
        public static Dictionary<string,string> GetDictionary(string parameters)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();

            // Empty pieces are kept, so "a=;b=2" yields four pieces and a gets an empty value.
            string[] pieces = parameters.Split(new char[] { '=', ';' }, StringSplitOptions.None);
            // Pieces pair up only by position, so an odd count, e.g. from "" or "a=b=c", returns
            // an empty map rather than partial pairs.
            if (pieces.Count() % 2 != 0)
                return map;

            for (int i = 0; i < pieces.Length; i += 2)
            {
                string key = pieces[i];
                string value = pieces[i + 1];
                // A repeated key appends, so "a=1;a=2" yields a = "12".
                if (map.ContainsKey(key))
                    map[key] = map[key] + value;
                else
                    map.Add(key, value);
            }

            return map;
        }
    }
}
