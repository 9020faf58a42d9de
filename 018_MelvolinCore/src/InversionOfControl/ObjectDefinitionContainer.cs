/*
 * Process-wide static registry mapping a type to its ObjectDefinition. Add throws when a type is
 * registered twice, because Dictionary.Add rejects duplicate keys. FindObject returns null for an
 * unregistered type.
 */
using System;
using System.Collections.Generic;

namespace Melvolin.Core.InversionOfControl
{
    internal static class ObjectDefinitionContainer
    {
        public static void Add<T>(ObjectDefinition objectDefinition)
        {
            Add(typeof(T), objectDefinition);
        }

        public static void Add(Type typeReference, ObjectDefinition objectDefinition)
        {
            definitions.Add(typeReference, objectDefinition);
        }

        public static ObjectDefinition FindObject<T>()
        {
            return FindObject(typeof(T));
        }

        public static ObjectDefinition FindObject(Type type)
        {
            return definitions.ContainsKey(type) ? definitions[type] : null;
        }

        private static readonly Dictionary<Type, ObjectDefinition> definitions =
            new Dictionary<Type, ObjectDefinition>();
    }
}
