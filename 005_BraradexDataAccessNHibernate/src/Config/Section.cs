/*
 * Reads the named configuration section, whose unnamed default collection holds the entries as
 * direct children.
 */
using System.Configuration;

namespace Braradex.DataAccess.NHibernate.Config
{
    public class Section : ConfigurationSection
    {
        public const string sectionName = "MySection";

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ElementCollection MySettings
        {
            get { return this[""] as ElementCollection; }
        }

        public static Section GetSection()
        {
            // Returns null when the configuration has no section of that name.
            return (Section)ConfigurationManager.GetSection(sectionName);
        }
    }
}
