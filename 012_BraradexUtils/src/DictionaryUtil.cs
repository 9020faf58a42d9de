/*
 * Converts between string-keyed dictionaries and flat "key=value;key=value" text. The GetAsString
 * overloads write each pair followed by ';' and trim the trailing separators. The GetDictionary
 * overloads split on both '=' and ';' and pair the pieces in order. Text with an odd number of
 * pieces yields an empty dictionary, not an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Braradex.Utils
{
    public class DictionaryUtil
    {
        public static string GetAsString(Dictionary<string, string> dictionary)
        {
            StringBuilder parameters = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                parameters.Append(pair.Key).Append("=").Append(pair.Value).Append(';');
            }

            // TrimEnd strips every trailing ';', so an empty dictionary gives "", and a last value
            // that itself ends in ';' loses those characters.
            return parameters.ToString().TrimEnd(';');
        }

        public static Dictionary<string, string> GetDictionary(string parameters)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            // Both separators split alike and empty pieces are kept, so "a=1;b=2" gives
            // ["a","1","b","2"], and "a=;b=2" gives ["a","","b","2"].
            var arrayDictionary = parameters.Split(new char[] { '=', ';' }, StringSplitOptions.None);


            // An odd count skips the loop and returns an empty dictionary, for example "" (one
            // empty piece) or "a=1=2" (three pieces).
            if (arrayDictionary.Count() % 2 == 0)
            {
                for (int i = 0; i < arrayDictionary.Length; i = i + 2)
                {
                    string key = arrayDictionary[i];
                    string value = arrayDictionary[i + 1];

                    // A repeated key appends instead of replacing: "a=1;a=2" gives a = "12".
                    if (dictionary.ContainsKey(key))
                        dictionary[key] = dictionary[key] + value;
                    else
                        dictionary.Add(key, value);
                }
            }

            return dictionary;
        }

        public static string GetAsString<V>(Dictionary<string, V> dictionary)
        {
            StringBuilder parameters = new StringBuilder();
            foreach (KeyValuePair<string, V> pair in dictionary)
            {
                parameters.Append(pair.Key).Append("=").Append(pair.Value).Append(';');
            }

            return parameters.ToString().TrimEnd(';');
        }

        public static Dictionary<string, T> GetDictionary<T>(string parameters)
        {
            Dictionary<string, T> dictionary = new Dictionary<string, T>();

            var arrayDictionary = parameters.Split(new char[] { '=', ';' }, StringSplitOptions.None);


            if (arrayDictionary.Count() % 2 == 0)
            {
                for (int i = 0; i < arrayDictionary.Length; i = i + 2)
                {
                    string key = arrayDictionary[i];
                    // Convert.ChangeType throws when a piece cannot become T, for example "x" as
                    // int.
                    var value = (T)Convert.ChangeType(arrayDictionary[i + 1], typeof(T));


                    // Add throws on a repeated key, unlike the string overload, which
                    // concatenates.
                    dictionary.Add(key, value);
                }

            }

            return dictionary;
        }

    }
}
