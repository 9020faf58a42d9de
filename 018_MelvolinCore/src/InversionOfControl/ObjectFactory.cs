using System.Collections.Generic;
using System.Reflection;
using Melvolin.Core.Configuration;
using System;

namespace Melvolin.Core.InversionOfControl
{
    /// <summary>
    /// Resolves an interface to the first type in the configured assemblies that implements it,
    /// then builds the object through the cached definition for that interface.
    /// </summary>
    public class ObjectFactory
    {
        /// <summary>
        /// Creates instance of ObjectFactory
        /// </summary>
        public ObjectFactory()
        {
            // Reads the configuration section once per factory. If the section is absent, config
            // is null and this line throws.
            foreach (BaseConfigElement element in config.Assemblies)
            {
                this.assemblies.Add(element.name);
            }
        }

        /// <summary>
        /// Gets generic instance
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetInstance<T>()
        {
            return GetInstance<T>(true);
        }

        /// <summary>
        /// Gets generic instance. if save in cache, keep instance on cache
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetInstance<T>(Boolean saveInCache)
        {
            // If no loaded type implements T, GetDefinition returns null and this call throws
            // NullReferenceException, not a clear resolution error.
            return (T)GetDefinition(typeof(T)).GetInstance(saveInCache);
        }

        public object GetInstance(Type type)
        {
            return GetInstance(type, true);
        }

        public object GetInstance(Type type, Boolean saveInCache)
        {
            return GetDefinition(type).GetInstance(saveInCache);
        }

        private ObjectDefinition GetDefinition(Type referenceType)
        {
            //Search for added one on dictionary for singleton instances.. 
            ObjectDefinition objectDefinition = ObjectDefinitionContainer.FindObject(referenceType);

            // A definition registered earlier is reused, so a type's constructor and properties
            // are scanned only the first time it is resolved.
            if (objectDefinition != null)
                return objectDefinition;

            //Scan for type one the assemblies..
            foreach (string assemblyString in assemblies)
            {
                var assemblyType = Assembly.Load(assemblyString);

                foreach (var type in assemblyType.GetTypes())
                {
                    // The first class that can be created and implements the interface itself wins,
                    // in assembly order.
                    if (!referenceType.IsAssignableFrom(type) || type.IsAbstract)
                        continue;

                    // The search stops at the first implementing type. Later assemblies and later
                    // types are never considered.
                    return CreateDefinition(referenceType, type);
                }
            }

            return null;
        }

        private ObjectDefinition CreateDefinition(Type referenceType, Type type)
        {
            //Default creation..
            ObjectDefinition objectDefinition = new ObjectDefinition(type);
            // Registered before its dependencies are scanned, so a dependency back on this type
            // finds it instead of scanning again.
            ObjectDefinitionContainer.Add(referenceType, objectDefinition);
            ConstructorInfo[] constructors = type.GetConstructors();
            // Only the first public constructor is used, and its position among several
            // constructors is not fixed. A type with no public constructor throws
            // IndexOutOfRangeException here.
            ParameterInfo[] parameters = constructors[0].GetParameters();

            for (int i = 0; i < parameters.Length; i++)
            {
                ParameterInfo parameter = parameters[i];

                object[] attributes = parameter.GetCustomAttributes(true);

                bool attWasCreated = false;

                foreach (object att in attributes)
                {
                    if (!(att is IDependencyInjectionAttribute))
                        continue;

                    attWasCreated = true;
                    // An attribute-supplied value is wrapped as a fixed instance at position i.
                    // Only the first injection attribute on the parameter counts.
                    objectDefinition.ConstructorParameters.Add(new ObjectDefinition(((IDependencyInjectionAttribute)att).GetValue(), i));

                    break;
                }

                if (attWasCreated)
                    continue;

                // Interface parameters are resolved recursively.
                if (parameter.ParameterType.IsInterface)
                {
                    ObjectDefinition arg = GetDefinition(parameter.ParameterType);
                    if (arg != null)
                    {
                        // The shared cached definition is used at this position through its own
                        // wrapper, so other users of the same interface keep their positions.
                        objectDefinition.ConstructorParameters.Add(new ObjectDefinition(arg, i, null));
                        continue;
                    }
                }

                // A parameter that cannot be resolved becomes a placeholder that yields null, so
                // the constructor gets null in that position.
                objectDefinition.ConstructorParameters.Add(new ObjectDefinition(i));
            }

            //Scan to find dependency properties(empty constructor and interface)
            PropertyInfo[] properties = type.GetProperties();

            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo property = properties[i];

                if (!property.CanWrite)
                    continue;

                object[] attributes = property.GetCustomAttributes(true);

                bool attWasCreated = false;

                foreach (object att in attributes)
                {
                    if (!(att is IDependencyInjectionAttribute))
                        continue;

                    attWasCreated = true;

                    objectDefinition.Properties.Add(new ObjectDefinition(((IDependencyInjectionAttribute)att).GetValue(), property));

                    break;
                }

                if (attWasCreated)
                    continue;

                if (!property.PropertyType.IsInterface)
                    continue;

                // The same recursive resolution as constructor parameters, with a wrapper that
                // holds this property.
                ObjectDefinition arg = GetDefinition(property.PropertyType);

                if (arg == null)
                    continue;

                objectDefinition.Properties.Add(new ObjectDefinition(arg, 0, property));
            }

            return objectDefinition;
        }

        private readonly List<string> assemblies = new List<string>();
        private readonly InversionOfControlConfig config = InversionOfControlConfig.GetConfig();
    }
}
