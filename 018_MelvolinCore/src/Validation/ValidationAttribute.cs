/*
 * Abstract base attribute that holds a class name, a property name and a message for validation.
 */
using System;

namespace Melvolin.Core.Validation
{
    public abstract class ValidationAttribute : Attribute
    {
        public string ClassName { get; set; }

        public string PropertyName { get; set; }

        public string Message { get; set; }
    }
}
