using Reflection = Melvolin.Core.Reflection.CustomReflection;
using System;
using System.Linq;
namespace Braradex.Mvc.Controller
{
    public class Utils
	{
		/// <summary>
		/// Joins the named property values, each preceded by a space, so a non-empty result starts
		/// with a space: "Name,Address.City" gives " Bob Paris". A dotted name reads one nested
		/// level, and only its first two segments are used.
		/// </summary>
		public static string GetPropertiesValues<T>(T obj, string propertyNames)
		{
			string text = string.Empty;

			string[] array = propertyNames.Split(',');
			for (int i = 0; i < array.Length; i++)
			{
				string text2 = array[i];
				if (!string.IsNullOrEmpty(text2))
				{
					if (text2.Contains('.'))
					{
						string[] array2 = text2.Split('.');
						object value = Reflection.GetValue(Reflection.GetValue(obj, array2[0].Trim()), array2[1].Trim());
						text = text + " " + value.ToString();
					}
					else
					{
						// Names without a dot are passed untrimmed, so "Name, Age" looks up "
						// Age".
						text = text + " " + Reflection.GetValue(obj, text2).ToString();
					}
				}
			}
			return text;
		}
        public static string GetPropertiesValuesSimple<T>(T obj, string propertyNames)
        {
            string text = string.Empty;

            string[] array = propertyNames.Split(',');
            for (int i = 0; i < array.Length; i++)
            {
                string text2 = array[i];
                if (!string.IsNullOrEmpty(text2))
                    text = text + " " + Reflection.GetValue(obj, text2).ToString();
            }
            return text;
        }
        /// <summary>
        /// Any exception in the lookup is swallowed and yields empty text.
        /// </summary>
        public static string GetPropertyBind(object obj, string propertyBind, char splitchar)
		{

			if (obj == null) return string.Empty;

			string result = string.Empty;

			try
			{
				string[] array = propertyBind.Split(new char[]
				{
					splitchar
				});
				if (array.Count<string>() > 1)
				{
					object value = Reflection.GetValue(Reflection.GetValue(obj, array[0].Trim()), array[1].Trim());
					result = value.ToString();
				}
				else
				{
					result = Reflection.GetValue(obj, propertyBind).ToString();
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
