/*
 * Exception whose message names the configuration that could not be found in app.config or
 * web.config.
 */
using System;

namespace Melvolin.Core.Configuration
{
    public class InvalidConfigException : Exception
    {
        public InvalidConfigException(string configName)
            : base(
                string.Format(@"could not find {0} configuration on app.config/web.config", configName))
        {
        }
    }
}
