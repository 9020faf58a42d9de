/*
 * Carries one set of mapping settings: a database server, catalog, user and password, an output
 * folder, a project name and two boolean flags. Instances are persisted through Db4ODataContext,
 * whose InsertAndDeletePropertyEntity replaces every stored copy with the given one, and are read
 * back with GetFirstPropertyEntity or GetAllProperties.
 */
using System;

namespace Braradex.Apps.Mapper.Model
{
    public class CommonProperties
    {
        private String servidorBD;
        private String baseDatos;
        private String usuario;
        private String clave;
        private String directorioDestino;
        private String nombreProyecto;
        private bool withEntityFramework;
        private bool withNhibernate;

        /// <summary>
        /// Leaves every string null and both flags false; callers fill in the values through the
        /// properties.
        /// </summary>
        public CommonProperties() { }

        /// <summary>
        /// Parameter names differ from the field names: dataSource goes to servidorBD, catalog to
        /// baseDatos, user to usuario, password to clave and outputFolder to directorioDestino.
        /// </summary>
        public CommonProperties(String dataSource, String catalog, string user, string password, string outputFolder, String projectName,
            bool withEntityFramework, bool withNhibernate)
        {
            servidorBD = dataSource;
            baseDatos = catalog;
            usuario = user;
            clave = password;
            directorioDestino = outputFolder;
            nombreProyecto = projectName;
            this.withEntityFramework = withEntityFramework;
            this.withNhibernate = withNhibernate;
        }

        public string ServidorBD
        {
            get { return servidorBD; }
            set { servidorBD = value; }
        }
        public string BaseDatos
        {
            get { return baseDatos; }
            set { baseDatos = value; }
        }
        public string Usuario
        {
            get { return usuario; }
            set { usuario = value; }
        }
        /// <summary>
        /// Keeps the password as plain text in the object.
        /// </summary>
        public string Clave
        {
            get { return clave; }
            set { clave = value; }
        }
        public string DirectorioDestino
        {
            get { return directorioDestino; }
            set { directorioDestino = value; }
        }
        public string NombreProyecto
        {
            get { return nombreProyecto; }
            set { nombreProyecto = value; }
        }
        public bool WithEntityFramework
        {
            get { return withEntityFramework; }
            set { withEntityFramework = value; }
        }
        public bool WithNhibernate
        {
            get { return withNhibernate; }
            set { withNhibernate = value; }
        }
    }
}
