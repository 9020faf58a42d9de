/*
 * Configuration section holding the required readerFullClassName attribute. GetSection looks it up
 * by a fixed section name and throws if that section is not found. ReportRenderator uses the class
 * name to create its reader.
 */
using System.Configuration;

namespace Braradex.Reporting.Microsoft
{
    public class MicrosoftEmbeddedReader:ConfigurationSection
    {
        [ConfigurationProperty("readerFullClassName", IsRequired = true)]
        public string ReaderFullClassName
        {
            get { return this["readerFullClassName"] as string; }
        }
        public static MicrosoftEmbeddedReader GetSection()
        {
            MicrosoftEmbeddedReader current = (MicrosoftEmbeddedReader)ConfigurationManager.GetSection("Braradex-MSReportingReader-configuration");
            if (current == null) throw new System.Exception("Section Braradex-MSReportingReader-configuration not found");
            return current; 
        }
    }

}
