/*
 * Base for rules that check one property of a source object. It holds Source, PropertyName and the
 * Error to report, and has helpers that give the source type, a "Type.Property" name, and the
 * property value read through CustomReflection.
 */
using System;
using Melvolin.Core.Exceptions;
using Melvolin.Core.Reflection;

namespace Melvolin.Core.Rules
{
    public abstract class PropertyRule
    {
        private Type sourceType;

        public object Source { get; set; }
        public string PropertyName { get; set; }
        public ParamsException Error { get; set; }


        protected string GetFullPropertyName()
        {
            return string.Format("{0}.{1}", GetSourceType().FullName, PropertyName);
        }


        protected Type GetSourceType()
        {
            // The type is cached on first use, so changing Source later keeps the old type. A null
            // Source throws NullReferenceException here.
            if (sourceType == null)
                sourceType = Source.GetType();

            return sourceType;
        }
        protected string GetSourceTypeFullName()
        {
            return GetSourceType().FullName;
        }

        protected T GetValue<T>()
        {
            // The cast throws InvalidCastException when the value's type does not match T.
            return (T)CustomReflection.GetValue(Source, PropertyName);
        }
    }
}
