using System;
using System.Collections.Generic;



namespace Braradex.Mvc.Security
{
    public static class DicParams
    {
        public static string BuildParam(Dictionary<string, string> dictionary)
        {
            string ParamSTR = string.Empty;

            foreach (var Param in dictionary) 
            {
                ParamSTR += MSCrypt.MD5128Encryption(Param.Key) + "-" + MSCrypt.MD5128Encryption(Param.Value) + "|";
            }

            if (ParamSTR.Length > 0)
                ParamSTR = ParamSTR.Substring(0, ParamSTR.Length - 1);

            return ParamSTR;
        }

        public static Dictionary<string, string> TranslateParam(string plaintext)
        {
            plaintext = plaintext.Replace(' ', '+');
            string[] Spliter = plaintext.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            Dictionary<string, string> paramsList = new Dictionary<string, string>();

            foreach (var Item in Spliter)
            {
                string[] F = Item.Split('-');

                string Param = MSCrypt.MD5128Decryption(F[0]);
                string Value = MSCrypt.MD5128Decryption(F[1]);

                paramsList.Add(Param, Value);
            }

            return paramsList;
        }
    }
}
