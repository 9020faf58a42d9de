using System;
using Braradex.Apps.Mapper.Windows.Utils;
using Microsoft.SqlServer.Management.Smo;
using System.Xml.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using Braradex.Apps.Mapper.Presenters;
using Braradex.Apps.Mapper.Model;

namespace Braradex.Apps.Mapper.Windows.Mappers
{
    public class ClassicMapper : IMapperContract
    {
        private string projName;
        private XElement typeMapping;
        XNamespace nh = "urn:nhibernate-mapping-2.2";
        private string sufix = "";
        private TableViewBase currentTable;
        private bool includeAssociations;

        public TableViewBase CurrentTable { get { return currentTable; } set { currentTable = value; } }

        public bool IncludeAssociations { get { return includeAssociations; } set { includeAssociations = value; } }
        
        public ClassicMapper()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.DataTypesDefinition.xml");
            StreamReader reader = new StreamReader(stream);
            typeMapping = XElement.Parse(reader.ReadToEnd());
            IncludeAssociations = true;
        }

        public ClassicMapper(string projectName, string associationSufix): this()
        {
            projName = projectName;
            sufix = associationSufix;
        }

        private string GetEntityNS()
        {
            return string.Format("{0}.AccesoDatos.{1}", projName, "Entidades");
        }

        private string GetDataLayerNS()
        {
            return string.Format("{0}.AccesoDatos.{1}", projName, "Contratos");
        }

        private string GetServiceLayerNS()
        {
            return string.Format("{0}.{1}", projName, "Servicios.Contratos");
        }

        private string GetServiceImplNS()
        {
            return string.Format("{0}.{1}", projName, "Servicios");
        }

        private string GetDTOServiceNS()
        {
            return string.Format("{0}.{1}", projName, "Negocios");
        }

        private string GetDataImplNS()
        {
            return string.Format("{0}.{1}", projName, "AccesoDatos.Contexto");
        }


        public XElement GetMapping()
        {

            XElement xHibernateMapping = new XElement(nh + "hibernate-mapping",
                                   new XAttribute("xmlns", "urn:nhibernate-mapping-2.2"),
                                   new XAttribute("schema", "dbo"),
                                   new XAttribute("assembly", GetEntityNS()),
                                   new XAttribute("namespace", GetEntityNS()),
                                   new XAttribute("default-lazy", false),
                                   new XAttribute("default-cascade", "none")
                               );
            XElement xClass = GetClass();
            XElement id = GetId();
            List<XElement> properties = GetProperties();
            xClass.Add(id);
            foreach (XElement property in properties)
            {
                xClass.Add(property);
            }
            xHibernateMapping.Add(xClass);
            return xHibernateMapping;
        }

        public StringBuilder GetNHibernateConfigFile()
        {
            StringBuilder sb = new StringBuilder();

            return sb;
        }

        /// <summary>
        /// Retorna la definición de la entidad para el modelo de entidades
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetEntity()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("");
            sb.AppendLine("namespace " + GetEntityNS());
            sb.AppendLine("{");

            if (IsInherited())
            {
                sb.AppendLine(" public partial class " + CurrentTable.Name + "  :   " + GetPrimaryInherited().ForeignKey.ReferencedTable);
            }
            else
                sb.AppendLine(" public partial class " + CurrentTable.Name);
            sb.AppendLine(" {");
            sb.AppendLine("     public " + CurrentTable.Name + "()");
            sb.AppendLine("     {");
            sb.AppendLine("     }");
            List<SelfColumn> references = ReadForeignKeys();

            foreach (SelfColumn selfColumn in references)
            {
                if (IncludeAssociations)
                    sb.AppendLine("     public virtual " + selfColumn.ForeignKey.ReferencedTable + "  " + selfColumn.Column.Name.Replace("Id", sufix) + " { get; set; }");
                else
                    sb.AppendLine("     public virtual " + GetColumnType(selfColumn.Column) + "   " + selfColumn.Column.Name + " { get; set;}");
            }
            foreach (Column item in CurrentTable.Columns)
            {
                if (references.Any(key => key.Column.Name.Equals(item.Name)))
                    continue;
                else
                    if (item.InPrimaryKey && item.Identity)
                        sb.AppendLine("     public virtual " + GetColumnType(item) + "   Id { get; set;}");
                    else
                        sb.AppendLine("     public virtual " + GetColumnType(item) + "   " + item.Name + " { get; set;}");
            }
            if (IsComposite() && CurrentTable is Microsoft.SqlServer.Management.Smo.Table)
            {
                sb.AppendLine("     public override bool Equals(object obj)");
                sb.AppendLine("     {");
                sb.AppendLine(string.Format("         var currentObj = ({0})obj;", CurrentTable.Name));
                sb.AppendLine("         return (");
                List<Column> lcolumn = new List<Column>();
                foreach (Column col in (CurrentTable as Microsoft.SqlServer.Management.Smo.Table).Columns)
                    lcolumn.Add(col);
                var pk = from col in lcolumn where col.InPrimaryKey && !col.Identity select col;
                for (int i = 0; i < pk.Count(); i++)
                {
                    sb.AppendLine(string.Format("           (this.{0} == currentObj.{0})", pk.ElementAt(i).Name));
                    if (i < pk.Count() - 1) sb.Append("           & ");
                }
                sb.AppendLine("                     );");
                sb.AppendLine("     }");
                sb.AppendLine("     ");
                sb.AppendLine("     public override int GetHashCode()");
                sb.AppendLine("     {");
                sb.AppendLine("         return (");
                for (int i = 0; i < pk.Count(); i++)
                {
                    sb.AppendLine(string.Format("           (this.{0}.GetHashCode())", pk.ElementAt(i).Name));
                    if (i < pk.Count() - 1) sb.Append("           + ");
                }
                sb.AppendLine("                     );");
                sb.AppendLine("     }");
            }
            sb.AppendLine(" }");
            sb.AppendLine("}");
            return sb;
        }

        #region data access

        /// <summary>
        /// Retorna la Interfaz principal del proyecto de contratos (acceso a datos)
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetDataLayer()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Braradex.DataAccess.Contracts;");
            sb.AppendLine("using " + GetEntityNS() + ";");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetDataLayerNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public interface I{0}AccesoDatos : IDataAccessBase<{0}>", CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine(String.Format("         IList<{0}> BuscarPorFiltro(string filtro);", CurrentTable.Name));
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }

        /// <summary>
        /// Retorna la implementacion de la interfaz. Debe ser en el proyecto de acceso a datos (data access)
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetDataLayerImpl()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using NHibernate;");
            sb.AppendLine("using NHibernate.Expression;");
            sb.AppendLine("using Braradex.DataAccess.NHibernate;");
            sb.AppendLine("using Braradex.DataAccess.Contracts;");
            sb.AppendLine("using " + GetEntityNS() + ";");
            sb.AppendLine("using " + GetDataLayerNS() + ";");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetDataImplNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class {0}AccesoDatos : DataAccessBase<{0}>, I{0}AccesoDatos", CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine(String.Format("     public {0}AccesoDatos()", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine("     }");
            sb.AppendLine("     ");
            sb.AppendLine("     /// <summary>");
            sb.AppendLine("     /// Devuelve una lista IList<" + CurrentTable.Name + "> con todas las ocurrencias encontradas, en base a filtro.");
            sb.AppendLine("     /// </summary>");
            sb.AppendLine("     /// <param name=\"filtro\"></param>");
            sb.AppendLine("     /// <returns></returns>");
            sb.AppendLine(String.Format("     public IList<{0}> BuscarPorFiltro(string filtro)", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine(string.Format("             ICriteria criteria = Session.CreateCriteria(typeof({0}));", CurrentTable.Name));
            sb.AppendLine(String.Format("             criteria.Add(Expression.Like(\"NombrePropiedad\", filtro+\"%\")); "));
            sb.AppendLine(String.Format("             return criteria.List<{0}>();", CurrentTable.Name));
            sb.AppendLine("     }");
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }

        public StringBuilder GetExceptionsLayer()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine();
            sb.AppendLine("namespace " + ProjName + ".Negocios.Excepciones");
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class {0}NegociosExcepcion : Exception", CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine("     /// <summary>");
            sb.AppendLine("     /// Describe la excepcion que podría sucitarse con param");
            sb.AppendLine("     /// </summary>");
            sb.AppendLine("     /// <param name=\"param\"></param>");
            sb.AppendLine("     /// <returns></returns>");
            sb.AppendLine(String.Format("     public {0}NegociosExcepcion(string param) : base (\"Se ha sucitado un error con el parametro \"+param+\" \")", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine("     }");
            sb.AppendLine("     ");
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }


        #endregion data access
        #region service layer

        /// <summary>
        /// Retorna la Interfaz principal del proyecto de contratos (servicios)
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetServiceLayer()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.ServiceModel;");
            sb.AppendLine("using Melvolin.Core.Data;");
            sb.AppendLine("using " + GetEntityNS() + ";");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetServiceLayerNS());
            sb.AppendLine("{");
            sb.AppendLine("   [ServiceContract]");
            sb.AppendLine(String.Format("   public interface I{0}Service : IEntityMaintenance<{0}>", CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine("         [OperationContract]");
            sb.AppendLine(String.Format("         List<{0}> SearchByFilter(string filter);", CurrentTable.Name));
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }

        /// <summary>
        /// Retorna la implementacion de la interfaz. Debe ser en el proyecto de servicios
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetServiceLayerImpl()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Melvolin.Core.Data;");
            sb.AppendLine("using " + GetEntityNS() + ";");
            sb.AppendLine("using " + GetDataLayerNS() + ";");
            sb.AppendLine("using " + GetServiceLayerNS() + ";");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetServiceImplNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class {0}Service : EntityMaintenanceBase<{0}, I{0}Data>, I{0}Service", CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine(String.Format("     public {0}Service() ", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine(String.Format("         base.InitializeDataAccess(DataFactory.Instance.Get{0}Data());", CurrentTable.Name));
            sb.AppendLine("     }");
            sb.AppendLine("     ");
            sb.AppendLine(String.Format("     public List<{0}> SearchByFilter(string filter)", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine("             return dataAccess.GetByFilter(filter).ToList();");
            sb.AppendLine("     }");
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }
        #endregion service layer

        #region Business service layer

        public StringBuilder GetDTOImplementation()
        {
            #region CrearImplementacion
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using System.ServiceModel;");
            sb.AppendLine("using System.ServiceModel.Activation;");
            sb.AppendLine("using MELVOLIN.Core.Data;");
            sb.AppendLine("using MELVOLIN.Core.Common;");
            sb.AppendLine("using MELVOLIN.Core.ErrorHandling;");
            sb.AppendLine("using " + GetEntityNS() + ";");
            sb.AppendLine("using " + projName + ".Business;");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetDTOServiceNS());
            sb.AppendLine("{");
            sb.AppendLine("     [ServiceContract]");
            sb.AppendLine("     [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]");
            sb.AppendLine(String.Format("      public class {0}Service ", CurrentTable.Name));
            sb.AppendLine("       {");
            sb.AppendLine("         #region private fields");
            sb.AppendLine(string.Format("         private {0}.{1}Service service;", GetServiceImplNS(), CurrentTable.Name));
            sb.AppendLine("         #endregion private fields");
            sb.AppendLine("         #region constructor");
            sb.AppendLine(String.Format("         public {0}Service() ", CurrentTable.Name));
            sb.AppendLine("         {");
            sb.AppendLine(string.Format("               service = new {0}.{1}Service();", GetServiceImplNS(), CurrentTable.Name));
            sb.AppendLine("          }");
            sb.AppendLine("         #endregion constructor");
            string s = @"
        #region CRUD basics
        protected string GetErrorMessage(Exception e)
        {
            Exception result;

            if (e.InnerException != null)
                result = e.InnerException;
            else
                result = e;

            if (result is ErrorHandlerException)
                return ((ErrorHandlerException)result).ErrorHandler.BasicErrors.ToString();
            else
                return result.Message;
        }

        
        [OperationContract]
        public virtual GenericDTO<List<{0}>> SearchByFilter(string filter)
        {
            var result = new GenericDTO<List<{0}>>();
            result.Status = DTOStatus.Error;
            try
            {
                result.Result = service.SearchByFilter(filter);
                result.Status = DTOStatus.Ok;
            }
            catch (Exception e)
            {
                result.ErrorMsg = GetErrorMessage(e);
            }
            return result;
        }

        [OperationContract]
        public GenericDTO<bool> DeleteById(object Id)
        {
            var result = new GenericDTO<bool>();
            result.Status = DTOStatus.Error;
            result.Result = false;
            try
            {
                service.Delete(new {0}{Id = (int)Id});
                result.Status = DTOStatus.Ok;
                result.Result = true;
            }
            catch (Exception e)
            {
                result.ErrorMsg = GetErrorMessage(e);
            }
            return result;
        }

        [OperationContract]    
        public GenericDTO<bool> Delete({0} entity)
        {
            var result = new GenericDTO<bool>();
            result.Status = DTOStatus.Error;
            result.Result = false;
            try
            {
                service.Delete(entity);
                result.Status = DTOStatus.Ok;
                result.Result = true;
            }
            catch (Exception e)
            {
                result.ErrorMsg = GetErrorMessage(e);
            }
            return result;
        }
        [OperationContract]
        public virtual GenericDTO<{0}> Save({0} entity)
        {
            var result = new GenericDTO<{0}>();
            result.Status = DTOStatus.Error;
            try
            {
                result.Result = service.Save(entity);
                result.Status = DTOStatus.Ok;
            }
            catch (Exception e)
            {
                result.ErrorMsg = GetErrorMessage(e);
            }
            return result;
        }
        
        [OperationContract]
        public virtual GenericDTO<{0}> Get(object identifier)
        {
            var result = new GenericDTO<{0}>();
            result.Status = DTOStatus.Error;
            try
            {
                result.Result = service.Get(identifier);
                result.Status = DTOStatus.Ok;
            }
            catch (Exception e)
            {
                result.ErrorMsg = GetErrorMessage(e);
            }
            return result;
        }
        #endregion";
            sb.Append(s.Replace("{0}", CurrentTable.Name));
            sb.AppendLine("");
            sb.AppendLine("   }");
            sb.AppendLine("}");
            #endregion CrearImplementacion
            return sb;
        }

        /// <summary>
        /// Retorna el codigo fuente de la especialización del servicio DTO
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetBusinessImplService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.Business.txt");
            StreamReader reader = new StreamReader(stream);
            string result = reader.ReadToEnd().Replace("{ClassName}", CurrentTable.Name);
            string result2 = result.Replace("{ProjectName}", projName);
            sb.Append(result2);
            return sb;
        }
        /// <summary>
        /// Retorna el codigo fuente de la especialización del servicio DTO
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetBusinessService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.BusinessService.txt");
            StreamReader reader = new StreamReader(stream);
            string result = reader.ReadToEnd().Replace("{ClassName}", CurrentTable.Name);
            string result2 = result.Replace("{ProjectName}", projName);
            sb.Append(result2);
            return sb;
        }

        /// <summary>
        /// Retorna la directiva de host del servicio DTO
        /// </summary>
        /// <returns></returns>
        public string GetDTOService()
        {
            return string.Format("<%@ ServiceHost Language=\"C#\" Service=\"{0}.{1}Business\"  %>", GetDTOServiceNS(), CurrentTable.Name);
        }

        /// <summary>
        /// Retorna el codigo fuente del cliente del servicio DTO
        /// </summary>
        /// <returns></returns>
        public StringBuilder GetDTOServiceClient()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("NHMapper.TemplatesV2.SLService.txt");
            StreamReader reader = new StreamReader(stream);
            string result = reader.ReadToEnd().Replace("{0}", CurrentTable.Name);
            string result2 = result.Replace("{1}", projName);
            sb.Append(result2);
            return sb;
        }

        #endregion

        #region Silverlight constructs

        public string GetSilverlightEntityNS()
        {
            return projName + "." + "View.Entities";
        }

        private string GetSilverlightPropTemplate()
        {
            return @"
        [System.Runtime.Serialization.DataMemberAttribute()]
        public {FieldType} {FieldName} 
        {
            get 
            {
                return this.{FieldName}Field;
            }
            set 
            {
                    this.{FieldName}Field = value;
                    this.RaisePropertyChanged(""{FieldName}"");
            }
        }";

        }

        private string GetSilverlightSDAFTokens()
        {
            return @"
        #region IIdentifiable Members
        public object Identifier
        {
             get
             {
                 return Id;
             }
             set
             {
                 Id = (int)value;
             }
        }
        #endregion

        #region ICloneable Members
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion";

        }

        public StringBuilder GetSilverlightEntity()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SilverlightEntity.txt");
            StreamReader reader = new StreamReader(stream);
            string r1 = reader.ReadToEnd().Replace("{ProjectName}", projName);
            string r2 = r1.Replace("{ClassName}", CurrentTable.Name);
            string r3;
            if (IsInherited())
            {
                r3 = r2.Replace("{InheritedFrom}", GetPrimaryInherited().ForeignKey.ReferencedTable);
            }
            else
                r3 = r2.Replace("{InheritedFrom}", "Bindable, ICloneable, IIdentifiable");

            string r4 = r3.Replace("{ServerNamespace}", GetEntityNS());
            string r5 = r4.Replace("{FullClassName}", string.Format("{0}.Silverlight.Entities.{1}", projName, CurrentTable.Name));
            StringBuilder privateFields = new StringBuilder();
            privateFields.AppendLine("");
            StringBuilder publicProperties = new StringBuilder();
            publicProperties.AppendLine("");

            List<SelfColumn> references = ReadForeignKeys();
            //properties generated
            foreach (SelfColumn selfColumn in references)
            {
                if (IncludeAssociations)
                {
                    publicProperties.Append(GetSilverlightPropTemplate().Replace("{FieldType}", selfColumn.ForeignKey.ReferencedTable).Replace("{FieldName}", selfColumn.Column.Name.Replace("Id", sufix)));
                    publicProperties.AppendLine("");
                    privateFields.AppendLine(string.Format("       private {0} {1}Field;", selfColumn.ForeignKey.ReferencedTable, selfColumn.Column.Name.Replace("Id", sufix)));
                }
                else
                {
                    publicProperties.Append(GetSilverlightPropTemplate().Replace("{FieldType}", GetColumnType(selfColumn.Column)).Replace("{FieldName}", selfColumn.Column.Name));
                    privateFields.AppendLine(string.Format("       private {0} {1}Field;", GetColumnType(selfColumn.Column), selfColumn.Column.Name));
                    publicProperties.AppendLine("");
                }

            }
            foreach (Column item in CurrentTable.Columns)
            {
                if (references.Any(key => key.Column.Name.Equals(item.Name)))
                    continue;
                else
                    if (item.InPrimaryKey && item.Identity)
                    {
                        publicProperties.Append(GetSilverlightPropTemplate().Replace("{FieldType}", GetColumnType(item)).Replace("{FieldName}", "Id"));
                        publicProperties.AppendLine("");
                        privateFields.AppendLine(string.Format("       private {0} {1}Field;", GetColumnType(item), "Id"));
                    }
                    else
                    {
                        publicProperties.Append(GetSilverlightPropTemplate().Replace("{FieldType}", GetColumnType(item)).Replace("{FieldName}", item.Name));
                        publicProperties.AppendLine("");
                        privateFields.AppendLine(string.Format("       private {0} {1}Field;", GetColumnType(item), item.Name));
                    }
            }
            string r6 = r5.Replace("{PrivateFields}", privateFields.ToString());
            string r7 = r6.Replace("{PublicProperties}", publicProperties.ToString());
            sb.Append(r7);
            return sb;
        }

        public StringBuilder GetSilverlightDataService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SLDataService.txt");
            StreamReader reader = new StreamReader(stream);
            string r1 = reader.ReadToEnd().Replace("{ProjectName}", projName);
            string r2 = r1.Replace("{ClassName}", CurrentTable.Name);
            sb.AppendLine(r2);

            return sb;
        }

        public StringBuilder GetSilverlightViewModel()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SLViewModel.txt");
            StreamReader reader = new StreamReader(stream);
            string r1 = reader.ReadToEnd().Replace("{ProjectName}", projName);
            string r2 = r1.Replace("{ClassName}", CurrentTable.Name);
            sb.AppendLine(r2);

            return sb;
        }

        #endregion

        #region Did specifics

        public StringBuilder GetDataFactory(List<string> selectedTables)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Melvolin.Core.Reflection;");
            sb.AppendLine("using Melvolin.Core.Configuration;");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetDataLayerNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class DataFactory : ConfigBasedFactory"));
            sb.AppendLine("   {");
            sb.AppendLine("         static DataFactory instance = null;");
            sb.AppendLine("         public static DataFactory Instance");
            sb.AppendLine("         {");
            sb.AppendLine("             get");
            sb.AppendLine("             {");
            sb.AppendLine("                 if (instance == null)");
            sb.AppendLine("                     instance = new DataFactory();");
            sb.AppendLine("                 return instance;");
            sb.AppendLine("             }");
            sb.AppendLine("         }");
            sb.AppendLine("         public DataFactory()");
            sb.AppendLine("         {");
            sb.AppendLine(string.Format("             InitializeFactory(\"{0}\", \"{1}\");", projName + "-configuration", "DataContextAssembly"));
            sb.AppendLine("         }");
            sb.AppendLine();
            foreach (string tableName in selectedTables)
            {
                sb.AppendLine("         public I" + tableName + "Data Get" + tableName + "Data()");
                sb.AppendLine("         {");
                sb.AppendLine("             return this.GetInstance<I" + tableName + "Data>(\"" + tableName + "Data\");");
                sb.AppendLine("         }");
            }
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }

        public StringBuilder GetServiceFactory(List<string> selectedTables)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Melvolin.Core.Reflection;");
            sb.AppendLine();
            sb.AppendLine("namespace " + GetServiceLayerNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class ServiceFactory : ConfigBasedFactory"));
            sb.AppendLine("   {");
            sb.AppendLine("         static ServiceFactory instance = null;");
            sb.AppendLine("         public static ServiceFactory Instance");
            sb.AppendLine("         {");
            sb.AppendLine("             get");
            sb.AppendLine("             {");
            sb.AppendLine("                 if (instance == null)");
            sb.AppendLine("                     instance = new ServiceFactory();");
            sb.AppendLine("                 return instance;");
            sb.AppendLine("             }");
            sb.AppendLine("         }");
            sb.AppendLine("         public ServiceFactory()");
            sb.AppendLine("         {");
            sb.AppendLine(string.Format("             InitializeFactory(\"{0}\", \"{1}\");", projName + "-configuration", "ServiceContextAssembly"));
            sb.AppendLine("         }");
            sb.AppendLine();
            foreach (string tableName in selectedTables)
            {
                sb.AppendLine("         public I" + tableName + "Service Get" + tableName + "Service()");
                sb.AppendLine("         {");
                sb.AppendLine("             return this.GetInstance<I" + tableName + "Service>(\"" + tableName + "Service\");");
                sb.AppendLine("         }");
            }
            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }

        public StringBuilder GetWCFServices()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<%@ ServiceHost Language=\"C#\" Debug=\"true\" Service=\"" + ProjName + ".Negocios." + CurrentTable.Name + "Negocios\"%>");
            return sb;
        }

        #endregion

        #region Flex constructs

        public XElement CreateFlexForm()
        {
            XNamespace mx = "http://www.adobe.com/2006/mxml";
            XNamespace melvolin = "MELVOLIN.Core.Flex.FormStandard.*";
            XNamespace melvolinData = "MELVOLIN.Core.Flex.DataControls.*";

            XElement module = new XElement(mx + "Module",
                                   new XAttribute(XNamespace.Xmlns + "mx", "http://www.adobe.com/2006/mxml"),
                                   new XAttribute(XNamespace.Xmlns + "melvolin", "MELVOLIN.Core.Flex.FormStandard.*"),
                                   new XAttribute(XNamespace.Xmlns + "melvolinData", "MELVOLIN.Core.Flex.DataControls.*")
                               );
            module.SetAttributeValue("layout", "absolute");
            module.SetAttributeValue("width", "480");
            module.SetAttributeValue("height", "350");
            module.SetAttributeValue("name", "mdl" + CurrentTable.Name);
            module.SetAttributeValue("label", CurrentTable.Name);
            module.SetAttributeValue("creationComplete", "onCreationComplete()");
            module.Add(new XElement(mx + "Script", new XAttribute("source", "mdl" + CurrentTable.Name + "Source.as")));

            StringBuilder script = new StringBuilder();
            script.AppendLine("");
            script.AppendLine("import " + GetServiceImplNS() + ".vo." + CurrentTable.Name);
            script.AppendLine("import " + GetServiceImplNS() + "." + CurrentTable.Name + "Service");
            script.AppendLine("");
            module.Add(new XElement(mx + "Script", new XCData(script.ToString())));

            string braces = "{0}{1}{2}";
            XElement form = new XElement(melvolin + "FormStandard");
            form.SetAttributeValue("x", "300");
            form.SetAttributeValue("y", "10");
            form.SetAttributeValue("id", "frms" + CurrentTable.Name);
            form.SetAttributeValue("classProvider", string.Format(braces, "{", CurrentTable.Name, "}"));
            form.SetAttributeValue("serviceProvider", string.Format(braces, "{", "new " + CurrentTable.Name + "Service()", "}"));

            XElement columns = new XElement(melvolin + "columns");
            foreach (Column column in CurrentTable.Columns)
            {
                if (column.IsForeignKey || column.InPrimaryKey)
                    continue;
                columns.Add(new XElement(mx + "DataGridColumn",
                                new XAttribute("headerText", column.Name),
                                new XAttribute("dataField", column.Name)
                    ));
            }
            form.Add(columns);
            module.Add(form);

            XElement register = new XElement(mx + "Canvas");
            register.SetAttributeValue("x", "10");
            register.SetAttributeValue("y", "10");
            register.SetAttributeValue("width", "400");
            register.SetAttributeValue("height", "200");
            register.SetAttributeValue("id", "cvsRegister");
            int top = 10;
            foreach (Column column in CurrentTable.Columns)
            {
                if (column.InPrimaryKey)
                    continue;

                XElement label = new XElement(mx + "Label");
                label.SetAttributeValue("x", "10");
                label.SetAttributeValue("y", top.ToString());
                label.SetAttributeValue("text", column.Name.Replace("Id", sufix));
                label.SetAttributeValue("id", "lbl" + column.Name);
                register.Add(label);

                XElement input = null;
                if (column.IsForeignKey)
                {
                    input = new XElement(melvolinData + "AutoComplete");
                    input.SetAttributeValue("id", "auc" + column.Name);
                    input.SetAttributeValue("labelField", "Name");
                }
                else if (GetMapColumnType(column).Equals("Int32") || GetMapColumnType(column).Equals("String"))
                {
                    input = new XElement(mx + "TextInput");
                    input.SetAttributeValue("id", "txt" + column.Name);
                }
                else if (GetMapColumnType(column).Equals("DateTime"))
                {
                    input = new XElement(mx + "DateField");
                    input.SetAttributeValue("id", "dtp" + column.Name);
                }
                else if (GetMapColumnType(column).Equals("Boolean"))
                {
                    input = new XElement(mx + "CheckBox");
                    input.SetAttributeValue("id", "chb" + column.Name);
                }
                else
                    continue;

                input.SetAttributeValue("x", "10");
                input.SetAttributeValue("y", Convert.ToString(top + 16));
                top += 45;
                input.SetAttributeValue("width", "115");
                register.Add(input);
            }
            module.Add(register);

            XElement search = new XElement(mx + "Canvas");
            search.SetAttributeValue("x", "10");
            search.SetAttributeValue("y", "160");
            search.SetAttributeValue("width", "380");
            search.SetAttributeValue("id", "cvsSearch");
            XElement searchLabel = new XElement(mx + "Label");
            searchLabel.SetAttributeValue("text", "Filter");
            searchLabel.SetAttributeValue("x", "10");
            searchLabel.SetAttributeValue("y", "7");
            searchLabel.SetAttributeValue("id", "lblSearchFilter");
            XElement searchInput = new XElement(mx + "TextInput");
            searchInput.SetAttributeValue("x", "10");
            searchInput.SetAttributeValue("y", "23");
            searchInput.SetAttributeValue("id", "txtSearchFilter");
            search.Add(searchLabel);
            search.Add(searchInput);
            module.Add(search);
            return module;
        }

        public StringBuilder CreateFlexCodeBehind()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("import MELVOLIN.Core.Flex.DataControls.DataSet;");
            sb.AppendLine("import MELVOLIN.Core.Flex.Managers.FormManager;");
            sb.AppendLine("import MELVOLIN.UI.Flex.Controls.CustomAlert;");
            sb.AppendLine("import MELVOLIN.Utils.Flex.Responders.GenericResponder;");
            sb.AppendLine("import mx.events.CloseEvent;");
            sb.AppendLine("import mx.rpc.events.ResultEvent;");
            sb.AppendLine("import " + GetServiceImplNS() + "." + CurrentTable.Name + "Service;");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("public function onCreationComplete()  :void");
            sb.AppendLine("{");
            sb.AppendLine("frms" + CurrentTable.Name + ".registerCanvas = cvsRegister;");
            sb.AppendLine("frms" + CurrentTable.Name + ".filterCanvas = cvsSearch;");
            string bindTemplate = "frms" + CurrentTable.Name + ".dtsFSRegister.bindComponent({0}, \"{1}\" );";
            string editableBindTemplate = "frms" + CurrentTable.Name + ".dtsFSRegister.bindComponent({0}, \"{1}\", \"editable\" );";
            string prefix = "txt";
            foreach (Column column in CurrentTable.Columns)
            {
                if (column.InPrimaryKey)
                    continue;

                if (column.IsForeignKey)
                    prefix = "auc";
                else if (GetMapColumnType(column).Equals("Int32") || GetMapColumnType(column).Equals("String"))
                    prefix = "txt";
                else if (GetMapColumnType(column).Equals("DateTime"))
                    prefix = "dtp";
                else if (GetMapColumnType(column).Equals("Boolean"))
                    prefix = "chb";
                else
                    continue;

                if (prefix.Equals("txt"))
                    sb.AppendLine(string.Format(editableBindTemplate, prefix + column.Name, column.Name));
                else
                    sb.AppendLine(string.Format(bindTemplate, prefix + column.Name, column.Name.Replace("Id", sufix)));
            }
            sb.AppendLine("frms" + CurrentTable.Name + ".dtsFSRegister.addEventListener(DataSet.ON_LOAD_SERVICE, onLoadService);");
            sb.AppendLine("frms" + CurrentTable.Name + ".addEventListener(CloseEvent.CLOSE, onCloseModule);");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("public function onLoadService(e:ResultEvent):void");
            sb.AppendLine("{");
            sb.AppendLine("(frms" + CurrentTable.Name + ".serviceProvider as " + CurrentTable.Name + "Service).SearchByFilter(txtSearchFilter.text, e.result as GenericResponder);");
            sb.AppendLine("}");
            sb.AppendLine("");
            sb.AppendLine("public function onCloseModule(e:CloseEvent):void");
            sb.AppendLine("{");
            sb.AppendLine(" FormManager.closeForm(this);");
            sb.AppendLine("}");
            return sb;
        }

        #endregion

        #region general tools

        private string GetQualifiedName(string name)
        {
            return string.Format("{0}.{1}", GetEntityNS(), name);
        }

        private Boolean IsInherited()
        {
            return (GetPrimaryInherited() != null);
        }

        private SelfColumn GetPrimaryInherited()
        {
            // returns the inherited key column if this table is specialization of another
            SelfColumn result = null;
            int count = 0;
            if (!(CurrentTable is Microsoft.SqlServer.Management.Smo.Table)) return null;
            foreach (ForeignKey foreignKey in (CurrentTable as Microsoft.SqlServer.Management.Smo.Table).ForeignKeys)
            {
                foreach (ForeignKeyColumn foreignKeyColumn in foreignKey.Columns)
                {
                    if (CurrentTable.Columns[foreignKeyColumn.Name].InPrimaryKey)
                    {
                        result = new SelfColumn()
                        {
                            Column = CurrentTable.Columns[foreignKeyColumn.Name],
                            ForeignKey = foreignKey,
                            ForeignKeyColumn = foreignKeyColumn,
                        };
                        count++;
                    }
                }
            }
            if (count > 1) return null; //allow but can't express
            return result;
        }

        private Column GetPrimary()
        {
            foreach (Column item in CurrentTable.Columns)
            {

                if (item.InPrimaryKey && item.Identity)
                    return item;
            }
            return null;
        }

        private bool IsComposite()
        {
            // returns true if current table has  composite key
            int count = 0;
            if (!(CurrentTable is Microsoft.SqlServer.Management.Smo.Table)) return false;
            foreach (Column item in (CurrentTable as Microsoft.SqlServer.Management.Smo.Table).Columns)
            {
                if (item.InPrimaryKey && !item.Identity) count++;
            }
            return count > 1;
        }

        private bool IsIdentity()
        {
            int count = 0;
            foreach (Column item in CurrentTable.Columns)
            {
                if (item.InPrimaryKey && item.Identity) count++;
            }
            return count == 1;
        }

        private XElement GetClass()
        {
            XElement xClass = null;
            if (IsIdentity() || IsComposite() || CurrentTable is Microsoft.SqlServer.Management.Smo.View)
            {
                xClass = new XElement(nh + "class");
            }
            else if (IsInherited())
            {
                xClass = new XElement(nh + "joined-subclass");
                SelfColumn column = GetPrimaryInherited();
                if (column == null) throw new Exception("Invalid relationship");
                xClass.SetAttributeValue("extends", GetQualifiedName(column.ForeignKey.ReferencedTable));
            }
            if (xClass == null) throw new Exception("Unkown table Modeling " + CurrentTable.Name);
            xClass.SetAttributeValue("name", GetQualifiedName(CurrentTable.Name));
            xClass.SetAttributeValue("table", CurrentTable.Name);
            return xClass;
        }

        private List<SelfColumn> ReadForeignKeys()
        {
            List<SelfColumn> result = new List<SelfColumn>();
            if (!(CurrentTable is Microsoft.SqlServer.Management.Smo.Table)) return result;

            foreach (ForeignKey key in (CurrentTable as Microsoft.SqlServer.Management.Smo.Table).ForeignKeys)
            {
                foreach (ForeignKeyColumn col in key.Columns)
                {
                    if (!(CurrentTable.Columns[col.Name].InPrimaryKey))
                        result.Add(new SelfColumn()
                        {
                            Column = CurrentTable.Columns[col.Name],
                            ForeignKey = key,
                            ForeignKeyColumn = col,
                        });
                }
            }

            return result;
        }

        private XElement GetId()
        {
            XElement id = null;
            if (IsIdentity())
            {
                id = new XElement(nh + "id",
                               new XAttribute("name", "Id"),
                               new XAttribute("column", GetPrimary().Name),
                               new XAttribute("type", GetMapColumnType(GetPrimary())),
                               new XAttribute("unsaved-value", "0"),
                               new XElement(nh + "generator",
                                   new XAttribute("class", "native")
                               )
                           );
            }
            else
                if (IsComposite() && CurrentTable is Microsoft.SqlServer.Management.Smo.Table)
                {
                    id = new XElement(nh + "composite-id", new XAttribute("access", "field"));
                    List<Column> lcolumn = new List<Column>();
                    foreach (Column col in (CurrentTable as Microsoft.SqlServer.Management.Smo.Table).Columns)
                        lcolumn.Add(col);
                    var pk = from col in lcolumn where col.InPrimaryKey && !col.Identity select col;
                    foreach (Column column in pk)
                    {
                        id.Add(new XElement(nh + "key-property",
                                            new XAttribute("name", column.Name),
                                            new XAttribute("column", column.Name),
                                            new XAttribute("type", GetMapColumnType(column))
                                ));
                    }
                }
                else
                {
                    if (IsInherited())
                    {
                        SelfColumn column = GetPrimaryInherited();
                        if (column == null)
                            throw new Exception("Invalid relationship specialization");
                        id = new XElement(nh + "key", new XAttribute("column", column.Column.Name));
                    }
                }

            return id;

        }

        private List<XElement> GetProperties()
        {
            List<XElement> properties = new List<XElement>();
            var references = ReadForeignKeys();
            XElement property;
            foreach (SelfColumn selfColumn in references)
            {
                if (IncludeAssociations)
                {
                    property = new XElement(nh + "many-to-one",
                                        new XAttribute("name", selfColumn.Column.Name.Replace("Id", sufix)),
                                        new XAttribute("column", selfColumn.Column.Name),
                                        new XAttribute("class", String.Format("{0}, {1}", GetQualifiedName(selfColumn.ForeignKey.ReferencedTable), GetEntityNS()))
                        );
                    properties.Add(property);
                }
                else
                {
                    property = new XElement(nh + "property",
                                        new XAttribute("name", selfColumn.Column.Name),
                                        new XAttribute("column", selfColumn.Column.Name),
                                        new XAttribute("type", GetMapColumnType(selfColumn.Column))
                        );
                    properties.Add(property);
                }
            }
            //generate normal properties
            foreach (Column item in CurrentTable.Columns)
            {
                if (references.Any(key => key.Column.Name.Equals(item.Name)))
                    continue;
                else
                {
                    if (item.InPrimaryKey) continue;

                    property = new XElement(nh + "property",
                                      new XAttribute("name", item.Name),
                                      new XAttribute("column", item.Name),
                                      new XAttribute("type", GetMapColumnType(item))
                          );
                    properties.Add(property);
                }

            }
            return properties;
        }

        private XElement GetTypeElement(Column column)
        {
            return typeMapping.Elements().FirstOrDefault(elm => elm.Name.LocalName.Equals(column.DataType.SqlDataType.ToString()));
        }

        private string GetMapColumnType(Column column)
        {
            XElement e = GetTypeElement(column);
            if (e == null) throw new Exception("Could not Find element for " + column.DataType.SqlDataType.ToString());
            XAttribute attr = e.Attribute("nh");
            if (attr == null) throw new Exception("Could not Find mapping nh attribute for " + column.DataType.SqlDataType.ToString());
            return attr.Value;
        }

        private string GetColumnType(Column column)
        {
            string result;

            XElement e = GetTypeElement(column);
            if (e == null) throw new Exception("Could not Find element for " + column.DataType.SqlDataType.ToString());
            XAttribute attr = e.Attribute("c");
            if (attr == null) throw new Exception("Could not Find c attribute for " + column.DataType.SqlDataType.ToString());
            result = attr.Value;
            if (column.Nullable && !(result.Equals("string") || result.Equals("byte[]")))
                result += "?";
            return result;
        }

        #endregion

        public string ProjName { get { return projName; } set { projName = value; } }

        public string AssociationSufix { get { return sufix; } set { sufix = value; } }
        public StringBuilder GetAppconfig()
        {
            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.AppConfig.txt");
            StreamReader reader = new StreamReader(stream);
            string result2 = reader.ReadToEnd().Replace("[ProjectName]", projName);
            sb.Append(result2);
            return sb;
        }

        public StringBuilder GetAppconfigNHibernate()
        {
            CommonProperties cp = Singleton<CommonPropertiesPresenter>.GetInstance().GetFirstProperties();

            StringBuilder sb = new StringBuilder();
            Assembly asm = Assembly.GetExecutingAssembly();
            Stream stream = asm.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.AppconfigNhibernate.txt");
            StreamReader reader = new StreamReader(stream);
            string result2 = reader.ReadToEnd().Replace("[ProjectName]", projName);
            result2 = result2.Replace("[Server]", cp.ServidorBD);
            result2 = result2.Replace("[DataBase]", cp.BaseDatos);
            result2 = result2.Replace("[User]", cp.Usuario);
            result2 = result2.Replace("[Password]", cp.Clave);
            sb.Append(result2);
            return sb;
        }
    }

}
