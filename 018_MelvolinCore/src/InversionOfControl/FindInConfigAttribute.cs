/*
 * Attribute for properties or parameters that supplies a value from the application's appSettings.
 * GetValue reads the entry named FindKey and converts it to Type with AppSettingsReader, which
 * throws if the key is missing or the value can't be converted.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.InversionOfControl
{
    ///<summary>
    /// Register type attribute, using src value as configuration file key
    ///</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class FindInConfigAttribute : Attribute, IDependencyInjectionAttribute
    {
        /// <summary>
        /// Each attribute instance makes its own reader, which reads configuration each time
        /// GetValue is called.
        /// </summary>
        private readonly AppSettingsReader config = new AppSettingsReader();

        public FindInConfigAttribute(string findKey, Type type)
        {
            FindKey = findKey;
            Type = type;
        }

        public string FindKey { get; private set; }

        public Type Type { get; private set; }

        public object GetValue()
        {
            return config.GetValue(FindKey, Type);
        }
    }
}
