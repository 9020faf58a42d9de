/*
 * Main window that generates data-access source files from a SQL Server database. The constructor
 * merges a skin into the application resources, binds a MapperProperties view model, loads saved
 * settings and checks the license. Connect opens the database through SMO and lists its tables and
 * non-system views in the grid. Execute reads the selected rows and passes them to an Entity
 * Framework or NHibernate generator, which writes files into subfolders named after the project.
 * Generation looks names up in the database field that Connect sets, so Connect must run before
 * Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Microsoft.Data.SqlClient;
using System.Xml;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Braradex.Apps.Mapper.Windows.Utils;
using Braradex.Apps.Mapper.Windows.Binding;
using Braradex.Apps.Mapper.Windows.Mappers;
using Braradex.Apps.Mapper.Presenters;
using Braradex.Apps.Mapper.Model;

namespace Braradex.Apps.Mapper.Windows
{
    /// <summary>
    /// Lógica de interacción para WindowMapper.xaml
    /// </summary>
    public partial class WindowMapper : Window
    {
        /// <summary>
        /// SMO database set by btnConnect_Click. Both generation methods use it to resolve the
        /// selected names.
        /// </summary>
        private Database database;
        /// <summary>
        /// Items source of the table grid. It is cleared and refilled on each successful connect.
        /// </summary>
        public List<TableItem> allTables;
        private string currentFileName = null;
        /// <summary>
        /// DataContext of the window. It holds connection values, the generator choice and the
        /// names of rows to preselect.
        /// </summary>
        private MapperProperties viewmodel;
        /// <summary>
        /// Last settings loaded from the presenter. It stays null when loading fails, and then the
        /// configuration dialog opens empty.
        /// </summary>
        private CommonProperties commonProperties;

        public WindowMapper()
        {
            InitializeComponent();
            ResourceDictionary skinDictionary = new ResourceDictionary();
            skinDictionary.Source = new Uri("Skins/Blue.xaml", UriKind.Relative);

            // Merging the skin into Application.Current.Resources applies it to every window in
            // the application, not just this one.
            Application.Current.Resources.MergedDictionaries.Add(skinDictionary);
            viewmodel = new MapperProperties();
            this.DataContext = viewmodel;
            this.allTables = new List<TableItem>();
            GetConfiguration();
            // Settings are loaded before the license check. When execution is not authorized, the
            // window closes itself from inside its own constructor.
            VerifyAutorization();
        }

        public void VerifyAutorization()
        {
            Braradex.Apps.Mapper.Presenters.Licensing.License.RegisterExecution();
            if (!Braradex.Apps.Mapper.Presenters.Licensing.License.IsAutorizedExecution())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Copies the presenter's stored settings into the view model. Any exception is swallowed.
        /// For example, a null result from GetFirstProperties throws at the first property read,
        /// which leaves the view-model values unchanged.
        /// </summary>
        void GetConfiguration()
        {
            try
            {
                var presenter = Singleton<CommonPropertiesPresenter>.GetInstance();
                commonProperties = presenter.GetFirstProperties();
                viewmodel.DataSource = commonProperties.ServidorBD;
                viewmodel.Catalog = commonProperties.BaseDatos;
                viewmodel.User = commonProperties.Usuario;
                viewmodel.Password = commonProperties.Clave;
                viewmodel.OutputFolder = commonProperties.DirectorioDestino;
                viewmodel.NameSpace = commonProperties.NombreProyecto;
                viewmodel.WithEntityFramework = commonProperties.WithEntityFramework;
            }
            catch (Exception)
            {
            }
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // The ?? string.Empty guards exist because the connection-string builder's setters
            // reject null. The connection uses SQL authentication with the user and password from
            // the view model.
            builder.DataSource = viewmodel.DataSource ?? string.Empty;
            builder.InitialCatalog = viewmodel.Catalog ?? string.Empty;
            // PersistSecurityInfo true keeps the password in the connection's ConnectionString
            // after it opens.
            builder.PersistSecurityInfo = true;
            builder.UserID = viewmodel.User ?? string.Empty;
            builder.Password = viewmodel.Password ?? string.Empty;
            string connectionString = builder.ConnectionString;
            SqlConnection sqlConnection = new SqlConnection(connectionString);
            try
            {
                sqlConnection.Close();
                sqlConnection.Open();
                // SMO wraps the already opened connection, and the database is looked up by the
                // catalog name.
                Server server = new Server(new ServerConnection(sqlConnection));
                database = server.Databases[viewmodel.Catalog];
                this.allTables.Clear();
                // Every table is listed, and each row is tagged TABLE or VIEW. Views flagged
                // IsSystemObject are skipped.
                foreach (Table t in database.Tables)
                    this.allTables.Add(new TableItem(t.Name, t.Owner, t.CreateDate, "TABLE"));
                foreach (View v in database.Views)
                {
                    if (v.IsSystemObject == true)
                        continue;
                    else
                        this.allTables.Add(new TableItem(v.Name, v.Owner, v.CreateDate, "VIEW"));
                }
                // List<T> raises no change notifications, and a second click assigns the same
                // instance, so the grid is refreshed to show the rebuilt list.
                this.dgridTables.ItemsSource = this.allTables;
                this.dgridTables.Items.Refresh();
            }
            catch(Exception ex)
            {
                // Any failure here, from opening the connection to reading the SMO collections, is
                // shown as a message box and leaves the grid's previous items in place.
                MessageBox.Show(ex.Message);
            }
        }

        private void chbSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.allTables.Count > 0)
            {
                // Checking the box selects every grid row and unchecking it clears the selection.
                // When no tables are loaded, nothing happens.
                if ((bool)chbSelectAll.IsChecked)
                    this.dgridTables.SelectAll();
                else
                    this.dgridTables.UnselectAll();
            }
        }

        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            this.dgridTables.UpdateLayout();
            // The checks run in order: selection, then output folder, then project name. Only the
            // first failing one is reported, and generation starts only when all three pass.
            if (this.dgridTables.SelectedItems.Count == 0)
            {
                MessageBox.Show("Debes seleccionar al menos una tabla",
                    "Seleccion de Tablas", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if(String.IsNullOrEmpty(this.textBoxOutput.Text))
            {
                MessageBox.Show("Necesitas el directorio de generacion de codigo",
                    "Directorio Destino", MessageBoxButton.OK,MessageBoxImage.Warning);
            }
            else if(String.IsNullOrEmpty(this.textBoxNameSpace.Text))
            {
                    MessageBox.Show("Necesitas el nombre del proyecto", "Nombre Proyecto",
                        MessageBoxButton.OK,MessageBoxImage.Warning);
            }
            else
            {
                // An exception from either generator is shown, and the return skips the completion
                // message. Files written before the failure stay on disk.
                try
                {
                    if (viewmodel.WithEntityFramework)
                        EFStartMapping();
                    else
                        StartMapping();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                MessageBox.Show("La generacion de ficheros se ha completado", "Proceso completado",
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        void StartMapping()
        {
            // The paths come from the text boxes, not the view model. CreateSubdirectory creates a
            // folder when it is missing and otherwise reuses it. For example, output Out and name
            // Shop give Out\Shop\Shop.AccesoDatos.Entidades.
            DirectoryInfo root = new DirectoryInfo(this.textBoxOutput.Text);
            DirectoryInfo projectPath = root.CreateSubdirectory(this.textBoxNameSpace.Text);
            List<string> tablesSelected = new List<string>();
            foreach (Object tabla in this.dgridTables.SelectedItems)
            {
                if (tabla is TableItem)
                {
                    TableItem item = (TableItem)tabla;
                    // Selected rows whose name starts with "{" are left out of generation.
                    if (!item.Name.StartsWith("{"))
                        tablesSelected.Add(item.Name);
                }
            }

            // Generator options are set once here and reused for every selected name. Only
            // CurrentTable changes per iteration.
            IMapperContract mapper = new ClassicMapper();
            mapper.ProjName = viewmodel.NameSpace;
            mapper.AssociationSufix = viewmodel.AssociationSufix;
            mapper.IncludeAssociations = true;

            DirectoryInfo entities = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Entidades");
            DirectoryInfo mappings = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Entidades.Mappings");
            DirectoryInfo contratos = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Contratos");
            DirectoryInfo contexto = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Contexto");

            foreach (string t in tablesSelected)
            {
                // A name is resolved as a table first and as a view only when no table matches.
                // When neither exists, the name is skipped without any message.
                mapper.CurrentTable = this.database.Tables[t];
                if (mapper.CurrentTable == null)
                    mapper.CurrentTable = this.database.Views[t];
                if (mapper.CurrentTable == null)
                    continue;
                // Each resolved name produces four files. For a name Cliente they are Cliente.cs,
                // Cliente.hbm.xml, IClienteAccesoDatos.cs and ClienteAccesoDatos.cs, placed in
                // their respective subfolders.
                WriteFile(entities.FullName + @"\" + t + ".cs", mapper.GetEntity());

                XmlDocument xDoc = new XmlDocument();
                // The mapping text is parsed as XML before it is saved. Malformed output throws an
                // XmlException, which Execute reports.
                xDoc.InnerXml = mapper.GetMapping().ToString();
                xDoc.Save(mappings.FullName + @"\" + t + ".hbm.xml");

                WriteFile(contratos.FullName + @"\I" + t + "AccesoDatos.cs", mapper.GetDataLayer());

                WriteFile(contexto.FullName + @"\" + t + "AccesoDatos.cs", mapper.GetDataLayerImpl());

            }
            // general files to generate :: Nhibernate's configuration
            WriteFile(projectPath.FullName + @"\App.Config", mapper.GetAppconfigNHibernate());
        }

        /// <summary>
        /// Follows the same selection and lookup path as StartMapping but uses the Entity Framework
        /// generator. It writes three files per name with no .hbm.xml mapping or mappings folder,
        /// then adds a shared DbContext file and App.Config.
        /// </summary>
        void EFStartMapping()
        {
            DirectoryInfo root = new DirectoryInfo(this.textBoxOutput.Text);
            DirectoryInfo projectPath = root.CreateSubdirectory(this.textBoxNameSpace.Text);
            List<string> tablesSelected = new List<string>();
            foreach (Object tabla in this.dgridTables.SelectedItems)
            {
                if (tabla is TableItem)
                {
                    TableItem item = (TableItem)tabla;
                    if (!item.Name.StartsWith("{"))
                        tablesSelected.Add(item.Name);
                }
            }

            IEFMapperContract mapper = new EFMapper();
            mapper.ProjName = viewmodel.NameSpace;
            mapper.AssociationSufix = viewmodel.AssociationSufix;
            mapper.IncludeAssociations = true;

            DirectoryInfo entities = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Entidades");
            DirectoryInfo contratos = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Contratos");
            DirectoryInfo contexto = projectPath.CreateSubdirectory(this.textBoxNameSpace.Text + ".AccesoDatos.Contexto");

            foreach (string t in tablesSelected)
            {
                mapper.CurrentTable = this.database.Tables[t];
                if (mapper.CurrentTable == null)
                    mapper.CurrentTable = this.database.Views[t];
                if (mapper.CurrentTable == null)
                    continue;

                WriteFile(entities.FullName + @"\" + t + ".cs", mapper.GetEntity());

                WriteFile(contratos.FullName + @"\I" + t + "AccesoDatos.cs", mapper.GetDataLayer());

                WriteFile(contexto.FullName + @"\" + t + "AccesoDatos.cs", mapper.GetDataLayerImpl());

            }
            // Written once, after the loop, so it covers all selected names in one context. It
            // receives every selected name, including names skipped in the loop because no table
            // or view matched.
            WriteFile(contexto.FullName + @"\MyDBContext.cs", mapper.GetEFDBContext(tablesSelected));


            // general files to generate :: Entity Framework's configuration
            WriteFile(projectPath.FullName + @"\App.Config", mapper.GetAppconfigEntityFramework());
        }

        /// <summary>
        /// StreamWriter(path) overwrites an existing file, so a rerun replaces earlier output.
        /// </summary>
        private static void WriteFile(string path, System.Text.StringBuilder content)
        {
            // WriteLine adds a line terminator after the generated text. The default StreamWriter
            // encoding is UTF-8 without a byte order mark.
            using (StreamWriter writer = new StreamWriter(path))
                writer.WriteLine(content.ToString());
        }

        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process prc = new System.Diagnostics.Process();
            // Explorer is started through the shell at viewmodel.OutputFolder, which is the root
            // output folder, not the project subfolder and not the text box value.
            prc.StartInfo.UseShellExecute = true;
            prc.StartInfo.FileName = "explorer";
            prc.StartInfo.Arguments = viewmodel.OutputFolder;
            prc.Start();
        }

        private void dgridTables_LoadingRow(object sender, DataGridRowEventArgs e)
        {

            // A row is selected as it is created when any name in TableMembers equals the
            // ToString() text of that row's item.
            if (viewmodel.TableMembers.Any(s => s.Equals(e.Row.DataContext.ToString())))
                e.Row.IsSelected = true;
        }

        private void btnconfiguracion_Click(object sender, RoutedEventArgs e)
        {
            ConnectionWindow win;
            // The dialog opens prefilled when settings were loaded, and empty otherwise.
            if (commonProperties != null)
                win = new ConnectionWindow(commonProperties);
            else
                win = new ConnectionWindow();
            win.ShowDialog();
            // ShowDialog blocks until the dialog closes. The reload then picks up anything saved.
            // If the user closes without saving, the stored values are loaded again unchanged.
            GetConfiguration();
        }
    }
}
