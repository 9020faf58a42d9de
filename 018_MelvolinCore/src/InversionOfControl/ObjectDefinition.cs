using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melvolin.Core.InversionOfControl
{
    /// <summary>
    /// ObjectDefinition with necessary to create an object.
    /// </summary>
    public class ObjectDefinition
    {
        /// <summary>
        /// When set, GetInstance always returns null. It is used for constructor arguments that
        /// could not be resolved.
        /// </summary>
        private readonly bool nullValue;
        /// <summary>
        /// Set for a pre-built value from an injection attribute, which GetInstance always returns.
        /// </summary>
        private readonly bool configuredValue;
        private List<ObjectDefinition> constructorParameters;
        private object instance;
        private List<ObjectDefinition> properties;
        /// <summary>
        /// Set for one use of a shared definition, whose instance GetInstance returns.
        /// </summary>
        private readonly ObjectDefinition shared;
        [ThreadStatic]
        private static HashSet<ObjectDefinition> building;

        public ObjectDefinition(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// A pre-built value from an injection attribute. It is returned whatever saveInstance is.
        /// </summary>
        public ObjectDefinition(object instance, int sequence)
        {
            this.instance = instance;
            configuredValue = true;
            Type = instance.GetType();
            Sequence = sequence;
        }

        public ObjectDefinition(object instance, PropertyInfo propertyInfo)
        {
            this.instance = instance;
            configuredValue = true;
            Type = instance.GetType();
            PropertyInfo = propertyInfo;
        }

        /// <summary>
        /// One use of a shared definition, at its own constructor position or property, so that
        /// other uses of the same definition keep theirs.
        /// </summary>
        public ObjectDefinition(ObjectDefinition shared, int sequence, PropertyInfo propertyInfo)
        {
            this.shared = shared;
            Type = shared.Type;
            Sequence = sequence;
            PropertyInfo = propertyInfo;
        }

        /// <summary>
        /// A placeholder for an argument that could not be resolved. Its Type stays null.
        /// </summary>
        public ObjectDefinition(int sequence)
        {
            Sequence = sequence;
            nullValue = true;
        }

        /// <summary>
        /// Type
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// Sequence on constructor
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// PropertyInfo
        /// </summary>
        public PropertyInfo PropertyInfo { get; set; }

        /// <summary>
        /// Constructor parameters
        /// </summary>
        public List<ObjectDefinition> ConstructorParameters
        {
            get { return constructorParameters ?? (constructorParameters = new List<ObjectDefinition>()); }
        }

        /// <summary>
        /// Properties parameters
        /// </summary>
        public List<ObjectDefinition> Properties
        {
            get { return properties ?? (properties = new List<ObjectDefinition>()); }
        }

        /// <summary>
        /// Gets instance of an object
        /// </summary>
        /// <param name="saveInstance">If true, save instance of generated object, so the next calls will return same instance. If false create new instance every call </param>
        /// <returns></returns>
        public object GetInstance(bool saveInstance)
        {
            // Placeholders return null before any cache check, so they never reach Activator.
            if (nullValue) return null;

            if (shared != null) return shared.GetInstance(saveInstance);

            // The cache is only read when saveInstance is true. With false, a new object is built,
            // but an attribute-supplied instance is still the configured value.
            if ((saveInstance || configuredValue) && instance != null)
                return instance;

            // A definition met again while it is being built on this thread depends on itself,
            // through its constructor or uncached properties, and cannot be built.
            if (building == null)
                building = new HashSet<ObjectDefinition>();
            if (!building.Add(this))
                throw new InvalidOperationException(Type.FullName + " depends on itself and cannot be built");
            object resultInstance;
            try
            {
                // Arguments are ordered by Sequence so they match the constructor's parameter
                // positions, whatever order they were added in.
                var arguments =
                    ConstructorParameters.OrderBy(
                        constructorParameter => constructorParameter.Sequence).Select(
                            constructorParameter => constructorParameter.GetInstance(saveInstance)).ToArray();

                // Activator picks a constructor by the argument runtime types. A null argument can
                // make the match ambiguous or fail.
                resultInstance = Activator.CreateInstance(Type, arguments);

                //Save instance to singleton before its properties, so a dependency back on it gets
                //this instance..
                if (saveInstance)
                {
                    instance = resultInstance;
                }

                foreach (ObjectDefinition objProperty in Properties)
                {
                    // Property values are set after construction. Each dependency is built with the
                    // same saveInstance flag as its parent.
                    objProperty.PropertyInfo.SetValue(resultInstance, objProperty.GetInstance(saveInstance), null);
                }
            }
            finally
            {
                building.Remove(this);
            }

            return resultInstance;
        }
    }
}
