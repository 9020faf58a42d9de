using System.Collections.Generic;
using System.Reflection;
using Melvolin.Core.Exceptions;
using System;

namespace Melvolin.Core.Validation
{
    /// <summary>
    /// Validator that checks all properties for its attributes, that it has a ValidationAttribute
    /// </summary>
    public sealed class AttributeValidator
    {
        /// <summary>
        /// Returns a list of all invalid properties
        /// </summary>
        /// <param name="instance">Object to be validateds</param>
        /// <returns></returns>
        public static List<PropertyException> InvalidProperties(object instance)
        {
            // Only attributes that implement IValidation are checked. A failure is reported by
            // throwing, and is collected here instead of stopping the scan.
            var invalidProperties = new List<PropertyException>();

            foreach (var pInfo in instance.GetType().GetProperties())
            {
                var atts = Attribute.GetCustomAttributes(pInfo, true);

                foreach (var att in atts)
                {
                    if (!(att is IValidation))
                        continue;

                    var validation = (IValidation)att;
                    // Properties without a getter, or indexers, throw here, outside the try block.
                    var objValue = pInfo.GetValue(instance, null);

                    try
                    {
                        // Here ClassName is passed as the full type name, while InvalidProperty
                        // passes the short name.
                        validation.Validate(objValue, pInfo.Name, instance.GetType().FullName);
                    }
                    catch (PropertyException ex)
                    {
                        // Any other exception from a validator is not caught, so the property
                        // does not count as valid.
                        invalidProperties.Add(ex);
                    }
                }
            }

            return invalidProperties;
        }
         
        /// <summary>
        /// Validates only the named property, matched with a case-sensitive name. An unknown name
        /// yields an empty list.
        /// </summary>
        public static List<PropertyException> InvalidProperty(object instance, string propertyName)
        {
            var invalidProperties = new List<PropertyException>();
            var properties = instance.GetType().GetProperties();

            foreach (var pInfo in properties)
            {
                if (!pInfo.Name.Equals(propertyName))
                    continue;

                var atts = Attribute.GetCustomAttributes(pInfo, true);

                foreach (var att in atts)
                {
                    // Only attributes that implement IValidation are checked, as in InvalidProperties.
                    if (!(att is IValidation))
                        continue;

                    var validation = (IValidation)att;
                    var objValue = pInfo.GetValue(instance, null);

                    try
                    {
                        validation.Validate(objValue, pInfo.Name, instance.GetType().Name); 
                    }
                    catch (PropertyException ex)
                    {
                        invalidProperties.Add(ex);
                    }
                }
            }

            return invalidProperties;
        }
    } 
}
