using System;
using System.Collections.Generic;
using System.Linq;

namespace Melvolin.Core.Reflection.Enumerators
{
    ///<summary>
    /// Base enumeration decoder class, it retrieves string and id for each instance of an enum.
    /// </summary>
    public sealed class EnumDecoder
    {
        /// <summary>
        /// it gets gets a enumhandler using the type and enum value
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static EnumHandler GetEnumHandler(Type enumType, int  enumValue)
        {
            // Returns null when no field of the enum has the given value.
            List<EnumHandler> enumHandlers = GetEnumFields(enumType);
            return enumHandlers.FirstOrDefault(item => item.EnumId == enumValue);
        }

        /// <summary>
        /// This method gets all the fields of enum sent as parameter. Each field gets a enumherfield and added to a list.
        /// </summary>
        /// <returns>A list of enumhandler instances.</returns>
        public static List<EnumHandler> GetEnumFields(Type enumType)
        {
            // Only enum types are accepted; any other type fails here before any reflection.
            if (!enumType.IsEnum)
                throw new NotSupportedException("Type must be an enumerator to get the values as EnumHandler");

            List<EnumHandler> enumHandlers = new List<EnumHandler>();
            // GetFields with no binding flags returns the public static literal fields plus the
            // public instance value field of the enum.
            foreach (var fieldInfo in enumType.GetFields())
            {
                try
                {
                    EnumHandler enumHandler = new EnumHandler();
                    // Ids are read as Int32, as EnumId holds them; the instance value field
                    // throws and is skipped by the empty catch.
                    enumHandler.EnumId = Convert.ToInt32(fieldInfo.GetValue(fieldInfo));
                    // Name is the enum's full type name joined to the field name, for example
                    // "Ns.Color.Red".
                    enumHandler.Name = string.Format("{0}.{1}", enumType.FullName, fieldInfo.Name);
                    enumHandler.Description = fieldInfo.Name;
                    enumHandlers.Add(enumHandler);
                }
                catch (Exception)
                {
                }
            }

            return enumHandlers;
        }
    }
}
