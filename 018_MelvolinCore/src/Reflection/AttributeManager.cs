using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melvolin.Core.Reflection
{
    /// <summary>
    /// Defines what properties has a attribute T and its value
    /// </summary>
    /// <typeparam name="T">Attribute class to be checked</typeparam>
    public static class AttributeManager<T> where T : Attribute
    {
        /// <summary>
        /// Inherited attributes count, those of an overridden property's base declaration
        /// included.
        /// </summary>
        public static bool HasAttribute(MemberInfo memberInfo)
        {
            return Attribute.GetCustomAttributes(memberInfo, true).Any(att => att is T);
        }

        /// <summary>
        ///  Gets properties list of type T that has T attribute
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static IList<PropertyInfo> GetAttributeProperties(Type type)
        {
            var map = new List<PropertyInfo>();
            
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (HasAttribute(property))
                    map.Add(property);
            }

            return map;
        }

        /// <summary>
        /// Gets properties list of type T that has T attribute
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static IList<string> Properties(Type type)
        {
            return new List<PropertyInfo>(GetAttributeProperties(type)).
                ConvertAll(property=> property.Name);
        }

        /// <summary>
        /// Only the first attribute of type T is compared. A null value from the attribute property
        /// equals only a null value.
        /// </summary>
        public static bool HasAttributeValue(MemberInfo memberInfo, string attPropName, object value)
        {
            foreach (var att in Attribute.GetCustomAttributes(memberInfo, true))
            {
                if (att is T)
                    return Equals(CustomReflection.GetValue(att, attPropName), value);
            }

            return false;
        }

        public static PropertyInfo GetProperty(IList<PropertyInfo> properties, string attPropName, object value)
        {
            foreach (PropertyInfo pInfo in properties)
            {
                if (HasAttributeValue(pInfo, attPropName, value))
                    return pInfo;
            }

            return null;
        }

        public static PropertyInfo GetProperty(Type type, string attPropName, object value)
        {
            return GetProperty(GetAttributeProperties(type), attPropName, value);
        }

        /// <summary>
        /// Returns the first property marked with T, or null. The order follows reflection's order,
        /// which is not guaranteed.
        /// </summary>
        public static PropertyInfo GetProperty(Type type)
        {
            return GetAttributeProperties(type).FirstOrDefault();
        }

    }
}
