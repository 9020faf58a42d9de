/*
 * Holds the mapper window's connection and code-generation settings as bindable properties. Each
 * setter stores the new value and then raises PropertyChanged with the property's name, so fields
 * bound to it refresh when a value is set in code. No setter compares the old value with the new
 * one, so assigning the same value again still raises the event.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Braradex.Apps.Mapper.Windows.Binding
{
    /// <summary>
    /// WindowMapper's DataContext: the connection and generation settings that its fields bind to.
    /// </summary>
    public class MapperProperties : INotifyPropertyChanged
    {
        private string dataSource;
        private string catalog;
        private string user;
        private string password;
        private string outputFolder;
        private string nameSpace;
        private bool withEntityFramework;
        private string associationSufix;
        /// <summary>
        /// Starts as an empty list rather than null, so a binding can enumerate it before any list
        /// is assigned. Adding or removing names inside the list raises nothing; only assigning a
        /// new list notifies.
        /// </summary>
        private List<string> tableMembers = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public string DataSource { get { return dataSource; } set { dataSource = value; Changed("DataSource"); } }

        public string Catalog { get { return catalog; } set { catalog = value; Changed("Catalog"); } }

        public string User { get { return user; } set { user = value; Changed("User"); } }

        public string Password { get { return password; } set { password = value; Changed("Password"); } }

        public string OutputFolder { get { return outputFolder; } set { outputFolder = value; Changed("OutputFolder"); } }

        public string NameSpace { get { return nameSpace; } set { nameSpace = value; Changed("NameSpace"); } }

        public bool WithEntityFramework { get { return withEntityFramework; } set { withEntityFramework = value; Changed("WithEntityFramework"); } }

        public string AssociationSufix { get { return associationSufix; } set { associationSufix = value; Changed("AssociationSufix"); } }

        /// <summary>
        /// Names of the tables to preselect in the grid.
        /// </summary>
        public List<string> TableMembers { get { return tableMembers; } set { tableMembers = value; Changed("TableMembers"); } }

        /// <summary>
        /// Each setter passes its own name as a string literal. A renamed property must change that
        /// literal too, or bindings on the new name will not refresh.
        /// </summary>
        private void Changed(string propertyName)
        {
            // With no handler subscribed, nothing is raised and the setter only stores the value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
