/*
 * Attribute for a property or parameter that names an appSettings key. GetValue reads a type name
 * from that key and creates a fresh instance through its parameterless constructor on every call.
 */
using System;
using System.Configuration;

namespace Melvolin.Core.InversionOfControl
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InstanceTypeFromConfigAttribute : Attribute, IDependencyInjectionAttribute
    {
        private string findKey;

        public InstanceTypeFromConfigAttribute(string findKey)
        {
            this.FindKey = findKey;
        }

        public string FindKey
        {
            get { return this.findKey; }
            private set { this.findKey = value; }
        }

		private readonly AppSettingsReader config = new AppSettingsReader();

        public object GetValue()
        {
			var keyValue = (string)this.config.GetValue(FindKey, typeof(string));
            // Without an assembly-qualified name, Type.GetType finds only types in this assembly
            // or mscorlib. An unknown name yields null, and CreateInstance then throws.
            var type = Type.GetType(keyValue); 
            return Activator.CreateInstance(type);
        }
    }
}
