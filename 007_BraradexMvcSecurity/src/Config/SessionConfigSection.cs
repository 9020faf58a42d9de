/*
 * Reads the "Braradex-session-configuration" section from the application's configuration. It
 * exposes two required string attributes: the type name used to create the session persistence
 * object, and a deployment URL.
 */
using System;
using System.Configuration;



namespace Braradex.Mvc.Security.Config
{
    public class SessionConfigSection: ConfigurationSection
    {
        public static SessionConfigSection GetSection() {
            SessionConfigSection section = (SessionConfigSection)ConfigurationManager.GetSection("Braradex-session-configuration");
            // Throws rather than returning null, so every SessionContext call that needs the
            // persistence type fails here when the section is missing.
            if (section == null) throw new Exception("Section Braradex-session-configuration not found");
            return section;
        }
        
        [ConfigurationProperty("persistSessionType", IsRequired = true)]
        public String PersistSessionType
        {
            get { return base["persistSessionType"] as String; }
        }

        [ConfigurationProperty("deploymentUrl", IsRequired = true)]
        public String DeploymentUrl
        {
            get { return base["deploymentUrl"] as String; }
        }
	


    }
}
