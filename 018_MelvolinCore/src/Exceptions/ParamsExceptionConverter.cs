using System.Collections.Generic;
using System.Text;

namespace Melvolin.Core.Exceptions
{
    public static class ParamsExceptionConverter
    { 
        /// <summary>
        /// Converts ParamsException into a char separated string. It will be easy passing by webservices, or xml config files and so forth. 
        /// </summary>
        /// <returns></returns>
        public static string Convert(ParamsException paramsException)
        {
            // Produces "Name#Message". A Message that contains "#" or "|" breaks the parsing
            // below.
            return string.Format("{0}#{1}", paramsException.Name, paramsException.Message);
        }

        /// <summary>
        /// Gets a char-separated string and parses to ParamsException, if a proper name has been passed.
        /// </summary>
        /// <param name="charSeparated"></param>
        /// <param name="paramsException"></param>
        public static void ParseMessage(string charSeparated, ParamsException paramsException)
        {
            // Input without "#" leaves the exception unchanged.
            if (!charSeparated.Contains("#"))
                return;

            char[] separator = 
            { 
                '#'
            };

            // After the Contains check, the split always gives at least 2 parts, so the fallback
            // branch is not reached. Parts after the second are dropped: "A#b#c" gives message
            // "b".
            string[] splitted = charSeparated.Split(separator);

            if (splitted.Length < 2)
            {
                paramsException.Name = "System.Exception";
                paramsException.DefaultMessage = charSeparated;
            }
            else
            {
                paramsException.Name = splitted[0];
                paramsException.DefaultMessage = splitted[1]; 
            }
        }



        public static List<ParamsException> ParseToList(string message)
        {
            var list = new List<ParamsException>();

            char[] spliters = { '|' };
            // Split always returns at least one element, so the length-0 branch never runs. Empty
            // segments are skipped.
            var splittedByPipe = message.Split(spliters);

            if (splittedByPipe.Length == 0)
            {
                if (message.Contains("#"))
                    list.Add(new ParamsException(message));
                else
                    list.Add(new ParamsException(message, null as object[]));
            }
            else
            {
                foreach (var item in splittedByPipe)
                {
                    if (!string.IsNullOrEmpty(item))
                        list.Add(new ParamsException(item));
                }
            }

            return list;
        }

        public static string Convert<T>(List<T> exceptions) where T : ParamsException
        {
            var stringBuilder = new StringBuilder();

            for (int j = 0; j < exceptions.Count; j++)
            {
                string item = Convert(exceptions[j]);

                // "|" goes between items, so ParseToList splits them back apart.
                if ((j + 1) < exceptions.Count)
                    item += "|";

                stringBuilder.Append(item);
            }

            return stringBuilder.ToString();
        }
    }
}
