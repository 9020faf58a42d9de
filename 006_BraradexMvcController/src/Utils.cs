/*
 * Builds text from an object's property values, named in strings and read through a reflection
 * helper; dotted or split names reach one level into a nested property.
 */
using Reflection = Melvolin.Core.Reflection.CustomReflection;
using System;
using System.Linq;
namespace Braradex.Mvc.Controller
{
    public class Utils
	{
		public static string GetPropertiesValues<T>(T obj, string propertyNames)
		{
			string values = string.Empty;

			// Each nonempty comma-separated name adds a space and its value, so "A,B" gives " a b"
			// with a leading space.
			string[] names = propertyNames.Split(',');
			for (int i = 0; i < names.Length; i++)
			{
				string propertyName = names[i];
				if (!string.IsNullOrEmpty(propertyName))
				{
					// Only the first two dotted segments are read and trimmed, so "Owner.City.Zip"
					// reads Owner.City; undotted names are used untrimmed.
					if (propertyName.Contains('.'))
					{
						string[] path = propertyName.Split('.');
						object value = Reflection.GetValue(Reflection.GetValue(obj, path[0].Trim()), path[1].Trim());
						values = values + " " + value.ToString();
					}
					else
					{
						values = values + " " + Reflection.GetValue(obj, propertyName).ToString();
					}
				}
			}
			return values;
		}
        public static string GetPropertiesValuesSimple<T>(T obj, string propertyNames)
        {
            string values = string.Empty;

            // Same joining as above, but names are never split on dots.
            string[] names = propertyNames.Split(',');
            for (int i = 0; i < names.Length; i++)
            {
                string propertyName = names[i];
                if (!string.IsNullOrEmpty(propertyName))
                    values = values + " " + Reflection.GetValue(obj, propertyName).ToString();
            }
            return values;
        }
        /// <summary>
        /// Any exception in the lookup is swallowed and yields empty values.
        /// </summary>
        public static string GetPropertyBind(object obj, string propertyBind, char splitchar)
		{

			if (obj == null) return string.Empty;

			string result = string.Empty;

			try
			{
				string[] names = propertyBind.Split(new char[]
				{
					splitchar
				});
				// With splitchar '/', "Owner/City" reads City from Owner; any segments after the
				// second are ignored.
				if (names.Length > 1)
				{
					object value = Reflection.GetValue(Reflection.GetValue(obj, names[0].Trim()), names[1].Trim());
					result = value.ToString();
				}
				else
				{
					// With no split character present, the whole bind string is the property name.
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
