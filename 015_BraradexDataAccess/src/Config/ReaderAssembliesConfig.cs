/*
 * Reads the Braradex-assemblies-configuration section of the application's configuration file. Its
 * assemblies collection holds add elements, each with the required assembly and className
 * attributes. ReadSection returns null when the file has no such section, so callers must check it
 * before using AssembliesItems.
 */
using System.Configuration;

namespace Braradex.Core.Config
{
    /// <summary>
    /// Section "Braradex-assemblies-configuration": the classes to create, each named by its class and assembly.
    /// </summary>
    public class ReaderAssembliesConfig : ConfigurationSection
    {
        public static ReaderAssembliesConfig ReadSection
        {
            get { return (ReaderAssembliesConfig)ConfigurationManager.GetSection("Braradex-assemblies-configuration"); }
        }

        [ConfigurationProperty("assemblies", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(AssemblyItemCollection), AddItemName = "add")]
        public AssemblyItemCollection AssembliesItems
        {
            get { return base["assemblies"] as AssemblyItemCollection; }
        }
    }

    public class AssemblyItemCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The index is the entry's position in the order the file lists the entries.
        /// </summary>
        public AssemblyItem this[int index]
        {
            get { return BaseGet(index) as AssemblyItem; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AssemblyItem();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // The key joins the assembly and the class with a bar; for example, assembly A with
            // className B gives the key A|B. Two add elements that name the same class in the same
            // assembly therefore share one key, while the same class name in two assemblies gives
            // two entries.
            return ((AssemblyItem)element).Assembly + "|" + ((AssemblyItem)element).ClassName;
        }
    }

    public class AssemblyItem : ConfigurationElement
    {
        [ConfigurationProperty("assembly", IsRequired = true)]
        public string Assembly
        {
            get { return base["assembly"] as string; }
        }

        [ConfigurationProperty("className", IsRequired = true)]
        public string ClassName
        {
            get { return base["className"] as string; }
        }
    }
}
