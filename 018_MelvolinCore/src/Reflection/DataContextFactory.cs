/*
 * Creates instances of classes named relative to a data context configured in DataContextConfig.
 * An instance reads that configuration when it is built. A subclass must call InitializeFactory
 * with a context key, which sets the namespace and assembly that GetInstance then joins into
 * "Namespace.Class, Assembly" for CommonFactory.Create. The static overload looks up its context
 * on every call.
 */
using System;
using Melvolin.Core.Configuration;

namespace Melvolin.Core.Reflection
{
    public abstract class DataContextFactory
    {
        string configNamespace;
        string configAssembly;

        private DataContextConfig dataContextConfig;
        public DataContextFactory()
        {
            dataContextConfig = DataContextConfig.GetConfig();
        }

        /// <summary>
        /// Checks run in this order: an unknown context throws MissingFieldException, then a blank
        /// namespace or assembly throws NullReferenceException. Both fields are assigned only after
        /// every check passes, so a failed call keeps the earlier values.
        /// </summary>
        protected void InitializeFactory(string contextName)
        {
            DataContextElement config = dataContextConfig.Contexts.GetByKey(contextName);
            if (config == null)
            {
                throw new MissingFieldException(string.Format("could not find configuration value for {0} contexts collection", contextName));
            }

            if (string.IsNullOrEmpty(config.NamespaceName))
            {
                throw new NullReferenceException(string.Format("the namespace for item {0} could not be blank on context config.", config.Key));
            }

            if (string.IsNullOrEmpty(config.AssemblyName))
            {
                throw new NullReferenceException(string.Format("the assembly for item {0} could not be blank on context config.", config.Key));
            }

            configNamespace = config.NamespaceName;
            configAssembly = config.AssemblyName;
        }

        /// <summary>
        /// With namespace "My.Data" and assembly "My.Data", class "Order" becomes "My.Data.Order,
        /// My.Data". Before InitializeFactory the fields are null, so the name becomes ".Order, ".
        /// </summary>
        public T GetInstance<T>(string className)
        {
            return CommonFactory.Create<T>(
                    string.Format("{0}.{1}, {2}", configNamespace, className, configAssembly));
        }

        /// <summary>
        /// Reads configuration fresh on every call and does not use any state set by
        /// InitializeFactory.
        /// </summary>
        public static T GetInstance<T>(string contextKeyName, string className)
        {
            DataContextConfig dataContextConfig = DataContextConfig.GetConfig();
            DataContextElement dataContextElement = dataContextConfig.GetContext(contextKeyName);

            return CommonFactory.Create<T>(
                    string.Format("{0}.{1}, {2}", dataContextElement.NamespaceName, className, dataContextElement.AssemblyName));
        }
    }
}
