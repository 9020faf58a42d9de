/*
 * Dialog that edits the database connection and code-generation settings. The constructor that
 * takes a CommonProperties fills the fields from it, while the parameterless constructor leaves
 * them at their XAML defaults. Saving builds a new CommonProperties from the fields, hands it to
 * the shared presenter and closes the dialog. The browse button fills the destination folder from
 * a folder picker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Braradex.Apps.Mapper.Presenters;
using Braradex.Apps.Mapper.Model;
using System.Windows.Forms;

namespace Braradex.Apps.Mapper.Windows
{
    /// <summary>
    /// Lógica de interacción para ConnectionWindow.xaml
    /// </summary>
    public partial class ConnectionWindow : Window
    {
        public ConnectionWindow(CommonProperties common)
        {
            InitializeComponent();
            txtServidor.Text = common.ServidorBD;
            txtBaseDatos.Text = common.BaseDatos;
            txtUsuario.Text = common.Usuario;
            txtClave.Text = common.Clave;
            txtNombreProyecto.Text = common.NombreProyecto;
            txtDirDestino.Text = common.DirectorioDestino;
            // Only WithEntityFramework is read here, so any value other than true selects the
            // NHibernate option.
            if (common.WithEntityFramework)
                rbtnEF.IsChecked = true;
            else
                rbtnNH.IsChecked = true;
            // Both constructors attach the Save handler in code, so every instance saves the same
            // way.
            btnGuardar.Click += btnGuardar_Click;
        }

        public ConnectionWindow()
        {
            InitializeComponent();
            btnGuardar.Click += btnGuardar_Click;
        }

        void btnGuardar_Click(object sender, RoutedEventArgs e)
        {
            var presenter = Singleton<CommonPropertiesPresenter>.GetInstance();
            // The settings object is rebuilt from the current field values rather than by editing
            // the object passed in. Both generator flags come from the two radio buttons.
            var properties = new CommonProperties()
            {
                BaseDatos = txtBaseDatos.Text,
                ServidorBD = txtServidor.Text,
                Usuario = txtUsuario.Text,
                Clave = txtClave.Text,
                DirectorioDestino = txtDirDestino.Text,
                NombreProyecto = txtNombreProyecto.Text,
                WithEntityFramework = rbtnEF.IsChecked.Value,
                WithNhibernate = rbtnNH.IsChecked.Value
            };
            presenter.SaveConfiguration(properties);
            // The dialog closes only after SaveConfiguration returns. If saving throws, the dialog
            // stays open.
            this.Close();
        }

        private void btnfolderBrowse_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = fbd.ShowDialog();
            // The destination text changes only when the dialog returns OK, so cancelling keeps
            // the previous path.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtDirDestino.Text = fbd.SelectedPath;
            }
        }
    }
}
