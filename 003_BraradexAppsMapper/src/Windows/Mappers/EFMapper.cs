#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using Braradex.Apps.Mapper.Windows.Utils;
using Microsoft.SqlServer.Management.Smo;
using Braradex.Apps.Mapper.Model;
using Braradex.Apps.Mapper.Presenters;

#endregion

namespace Braradex.Apps.Mapper.Windows.Mappers
{
    public class EFMapper : IEFMapperContract
    {
        private string projName;
        private XNamespace nh = "urn:nhibernate-mapping-2.2";
        private String sufix = "";
        private XElement typeMapping;
        private TableViewBase _currentTable;
        private bool _includeAssociations;
        private StringBuilder modelExplicitDefinition = new StringBuilder();

        public TableViewBase CurrentTable
        {
            get { return this._currentTable; }
            set { this._currentTable = value; }
        }

        #region IEntityType Members

        public bool IncludeAssociations
        {
            get { return _includeAssociations; }
            set { _includeAssociations = value; }
        }

        #endregion

        #region details

        public EFMapper()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.DataTypesDefinition.xml");
                              
            var rd = new System.IO.StreamReader(stream);

            typeMapping = XElement.Parse(rd.ReadToEnd());
            IncludeAssociations = true;
        }

        public EFMapper(string projectName, string associationSufix)
            : this()
        {
            this.projName = projectName;
            this.sufix = associationSufix;
        }


        #endregion

        #region namespaces

        private String GetEntityNS()
        {
            return String.Format("{0}.AccesoDatos.{1}", projName, "Entidades");
        }

        private String GetDataLayerNS()
        {
            return String.Format("{0}.AccesoDatos.{1}", projName, "Contratos");
        }

        private String GetServiceLayerNS()
        {
            return String.Format("{0}.{1}", projName, "Servicios.Contratos");
        }

        private String GetServiceImplNS()
        {
            return String.Format("{0}.{1}", projName, "Servicios");
        }

        private String GetDTOServiceNS()
        {
            return String.Format("{0}.{1}", projName, "Negocios");
        }

        private String GetDataImplNS()
        {
            return String.Format("{0}.{1}", projName, "AccesoDatos.Contexto");
        }
        #endregion 

        #region Domain entity

        public StringBuilder GetEntity()
        {
            modelExplicitDefinition.AppendLine("");
            modelExplicitDefinition.AppendLine("");
            modelExplicitDefinition.AppendLine("        #region definicion explicita modelo relacional " + CurrentTable.Name);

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
            

            var foreignKeys = ReadForeignKeys();
            foreach (SelfColumn fkey in foreignKeys)
            {
                if (IncludeAssociations)
                {
                    sb.AppendLine("     public virtual " + fkey.ForeignKey.ReferencedTable + "  " +
                                  fkey.Column.Name.Replace("Id", sufix) + " { get; set; }");                                 
                    modelExplicitDefinition.AppendLine(String.Format("          modelBuilder.Entity<{0}>().HasOptional(p => p.{1}).WithMany().Map(x => x.MapKey(\"{2}\"));", CurrentTable.Name,fkey.Column.Name.Replace("Id", sufix),fkey.Column.Name));  
                }
                else
                {
                    sb.AppendLine("     public virtual " + GetColumnType(fkey.Column) + "   " + fkey.Column.Name + " { get; set;}");
                }
            }

            //props
            foreach (Column column in CurrentTable.Columns)
            {                
                if (foreignKeys.Any(key => key.Column.Name.Equals(column.Name)))
                    continue;

                if (column.InPrimaryKey && column.Identity)
                {
                    sb.AppendLine("     public virtual " + GetColumnType(column) + "   Id { get; set;}");
                    modelExplicitDefinition.AppendLine(String.Format("          modelBuilder.Entity<{0}>().HasKey(p => p.Id);", CurrentTable.Name));
                    modelExplicitDefinition.AppendLine(String.Format("          modelBuilder.Entity<{0}>().Property(p => p.Id).HasColumnName(\"{1}\");", CurrentTable.Name,column.Name));  
                }
                else
                {
                    sb.AppendLine("     public virtual " + GetColumnType(column) + "   " + column.Name + " { get; set; }");
                }
            }
            if (IsComposite() && CurrentTable is Table)
            {
                //equals hashcode
                sb.AppendLine("     public override bool Equals(object obj)");
                sb.AppendLine("     {");
                sb.AppendLine(String.Format("         var currentObj = ({0})obj;",CurrentTable.Name));
                sb.AppendLine("         return (");

                var columns = new List<Column>();
                foreach (Column column in (CurrentTable as Table).Columns)
                {
                    columns.Add(column);
                }
                var keyColumns = columns.Where(col => col.InPrimaryKey && !col.Identity);

                for (int i = 0; i < keyColumns.Count(); i++)
                {
                    sb.AppendLine(String.Format("           (this.{0} == currentObj.{0})", keyColumns.ElementAt(i).Name));
                    if(i<keyColumns.Count()-1)
                        sb.Append("           & ");
                }

                sb.AppendLine("                     );");
                sb.AppendLine("     }");
                sb.AppendLine("     ");
                sb.AppendLine("     public override int GetHashCode()");
                sb.AppendLine("     {");
                sb.AppendLine("         return (");
                for (int i = 0; i < keyColumns.Count(); i++)
                {
                    sb.AppendLine(String.Format("           (this.{0}.GetHashCode())", keyColumns.ElementAt(i).Name));
                    if (i < keyColumns.Count() - 1)
                        sb.Append("           + ");
                }
                sb.AppendLine("                     );");
                sb.AppendLine("     }");
            }


           sb.AppendLine(" }");
           sb.AppendLine("}");
           modelExplicitDefinition.AppendLine("        #endregion");
           return sb;
        }

        #endregion

        #region Data Layer

        public StringBuilder GetDataLayer()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Braradex.DataAccess.Contracts;");
            sb.AppendLine(String.Format("using {0};", GetEntityNS()));
            sb.AppendLine();

            sb.AppendLine("namespace " + GetDataLayerNS());
            sb.AppendLine("{");

            sb.AppendLine(String.Format("   public interface I{0}AccesoDatos : IDataAccessBase<{0}>",CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine(String.Format("         IList<{0}> BuscarPorFiltro(string filtro);",CurrentTable.Name));
            sb.AppendLine("   }");          
            sb.AppendLine("}");           

            return sb;
        }

        #endregion

        #region CRUD Data Layer Implementation
        
        public StringBuilder GetDataLayerImpl()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Braradex.DataAccess.Contracts;");
            sb.AppendLine("using Braradex.DataAccess.EntityFramework;");
            sb.AppendLine(String.Format("using {0};", GetEntityNS()));
            sb.AppendLine(String.Format("using {0};", GetDataLayerNS()));
            sb.AppendLine();

            sb.AppendLine("namespace " + GetDataImplNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class {0}AccesoDatos : EFDataAccessBase<{0}>, I{0}AccesoDatos", CurrentTable.Name));

            sb.AppendLine("   {");
            sb.AppendLine(String.Format("     public {0}AccesoDatos()", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine("     }");
            sb.AppendLine("     ");
            sb.AppendLine("     /// <summary>");
            sb.AppendLine("     /// Devuelve una lista IList<"+CurrentTable.Name+"> con todas las ocurrencias encontradas, en base a filtro.");
            sb.AppendLine("     /// </summary>");
            sb.AppendLine("     /// <param name=\"filtro\"></param>");
            sb.AppendLine("     /// <returns></returns>");
            sb.AppendLine(String.Format("     public IList<{0}> BuscarPorFiltro(string filtro)", CurrentTable.Name));

            sb.AppendLine("     {");
            sb.AppendLine(String.Format("             var result = from c in EFCurrentEntities", new object[0]));
            sb.AppendLine(String.Format("                          //where c.NombrePropiedad.StartsWith(filtro)", new object[0]));
            sb.AppendLine(String.Format("                          select c;", new object[0]));
            sb.AppendLine(String.Format("             return result.ToList<{0}>();", CurrentTable.Name));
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
            sb.AppendLine(string.Format("   public class {0}NegociosExcepcion : Exception",CurrentTable.Name));
            sb.AppendLine("   {");
            sb.AppendLine("     /// <summary>");
            sb.AppendLine("     /// Describe la excepcion que podría sucitarse con param");
            sb.AppendLine("     /// </summary>");
            sb.AppendLine("     /// <param name=\"param\"></param>");
            sb.AppendLine("     /// <returns></returns>");
             sb.AppendLine(string.Format("     public {0}NegociosExcepcion(string param) : base (\"Se ha sucitado un error con el parametro \"+param+\" \")", CurrentTable.Name));
            sb.AppendLine("     {");
            sb.AppendLine("     }");
            sb.AppendLine("     ");
            sb.AppendLine("   }");
            sb.AppendLine("}");

            return sb;
        }

        #endregion

        #region CRUD Service Layer

        public StringBuilder GetServiceLayer()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.ServiceModel;");
            sb.AppendLine("using Melvolin.Core.Data;");
            sb.AppendLine(String.Format("using {0};", GetEntityNS()));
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

        public StringBuilder GetServiceLayerImpl()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using System.Collections.Generic;");
            sb.AppendLine("using System.Linq;");
            sb.AppendLine("using System.Text;");
            sb.AppendLine("using Melvolin.Core.Data;");
            sb.AppendLine(String.Format("using {0};", GetEntityNS()));
            sb.AppendLine(String.Format("using {0};", GetDataLayerNS()));
            sb.AppendLine(String.Format("using {0};", GetServiceLayerNS()));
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

        #endregion

        #region Networking business implementation

        public StringBuilder GetDTOImplementation()
        {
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
            sb.AppendLine(String.Format("using {0};", GetEntityNS()));
            sb.AppendLine(String.Format("using {0}.Business;", projName));                
            sb.AppendLine();


            sb.AppendLine("namespace " + GetDTOServiceNS());
            sb.AppendLine("{");
            sb.AppendLine("     [ServiceContract]");
            sb.AppendLine("     [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]");

            sb.AppendLine(String.Format("      public class {0}Service ", CurrentTable.Name));
            sb.AppendLine("       {");
            sb.AppendLine("         #region private fields");
            sb.AppendLine(String.Format("         private {0}.{1}Service service;",GetServiceImplNS(),CurrentTable.Name));
            sb.AppendLine("         #endregion private fields");
            sb.AppendLine("         #region constructor");
            sb.AppendLine(String.Format("         public {0}Service() ",CurrentTable.Name));
            sb.AppendLine("         {");
            sb.AppendLine(String.Format("               service = new {0}.{1}Service();",GetServiceImplNS(),CurrentTable.Name));
            sb.AppendLine("          }");
            sb.AppendLine("         #endregion constructor");

            const string methods = @"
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

            sb.Append(methods.Replace("{0}", CurrentTable.Name));
            sb.AppendLine("");
            sb.AppendLine("   }");
            sb.AppendLine("}");


            return sb;
        }

        public StringBuilder GetBusinessImplService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.Business.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{ClassName}", CurrentTable.Name);
            template = template.Replace("{ProjectName}", projName);
            sb.Append(template);

            return sb;
        }

        public StringBuilder GetBusinessService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.BusinessService.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{ClassName}", CurrentTable.Name);
            template = template.Replace("{ProjectName}", projName);
            sb.Append(template);
            return sb;
        }

        public string GetDTOService()
        {           
            string text = "<%@ ServiceHost Language=\"C#\" Service=\"{0}.{1}Business\"  %>";
            return String.Format(text, GetDTOServiceNS(),  CurrentTable.Name);
        }

        #endregion

        #region wcf DTO service layer

        public StringBuilder GetDTOServiceClient()
        {
            StringBuilder sb = new StringBuilder();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("NHMapper.TemplatesV2.SLService.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{0}", CurrentTable.Name);
            template = template.Replace("{1}", projName);
            sb.Append(template);

            return sb;
        }
        #endregion
        #region silverlight entity

        public string GetSilverlightEntityNS()
        {
            return String.Format("{0}.{1}", projName, "View.Entities");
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
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SilverlightEntity.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{ProjectName}", projName);
            template = template.Replace("{ClassName}", CurrentTable.Name);
            String template2;
            if (IsInherited())
            {
                template2 = template.Replace("{InheritedFrom}", GetPrimaryInherited().ForeignKey.ReferencedTable);
            }
            else
                template2 = template.Replace("{InheritedFrom}", "Bindable, ICloneable, IIdentifiable");

            template2 = template2.Replace("{ServerNamespace}", GetEntityNS());
            var template3 = template2.Replace("{FullClassName}", String.Format("{0}.Silverlight.Entities.{1}",projName,CurrentTable.Name));

            StringBuilder fields = new StringBuilder();
            fields.AppendLine("");
            StringBuilder props = new StringBuilder();
            props.AppendLine("");

            var foreignKeys = ReadForeignKeys();
            foreach (SelfColumn fkey in foreignKeys)
            {
                if (IncludeAssociations)
                {
                    props.Append(GetSilverlightPropTemplate().Replace("{FieldType}",fkey.ForeignKey.ReferencedTable).Replace("{FieldName}",fkey.Column.Name.Replace("Id", sufix)));
                    props.AppendLine("");
                    fields.AppendLine(String.Format("       private {0} {1}Field;",fkey.ForeignKey.ReferencedTable,fkey.Column.Name.Replace("Id", sufix)));
                    
                }else
                {
                  
                    props.Append(GetSilverlightPropTemplate().Replace("{FieldType}",GetColumnType(fkey.Column) ).Replace("{FieldName}",fkey.Column.Name));
                    fields.AppendLine(String.Format("       private {0} {1}Field;", GetColumnType(fkey.Column) , fkey.Column.Name));
                    props.AppendLine("");
                }
            }

            //props
            foreach (Column column in CurrentTable.Columns)
            {              
                if (foreignKeys.Any(key => key.Column.Name.Equals(column.Name)))
                    continue;
                
                if (column.InPrimaryKey && column.Identity)
                {                    
                    props.Append(GetSilverlightPropTemplate().Replace("{FieldType}", GetColumnType(column)).Replace("{FieldName}", "Id"));
                    props.AppendLine("");
                    fields.AppendLine(String.Format("       private {0} {1}Field;", GetColumnType(column), "Id"));
                    
                }else
                {
                   
                    props.Append(GetSilverlightPropTemplate().Replace("{FieldType}", GetColumnType(column)).Replace("{FieldName}", column.Name));
                    props.AppendLine("");
                    fields.AppendLine(String.Format("       private {0} {1}Field;", GetColumnType(column), column.Name));
                    
                }
            }

            var template4 = template3.Replace("{PrivateFields}", fields.ToString());
            var template5 = template4.Replace("{PublicProperties}", props.ToString());
            sb.Append(template5);
            return sb;
        }
        #endregion
        #region silverlight service

        public StringBuilder GetSilverlightDataService()
        {
            StringBuilder sb = new StringBuilder();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SLDataService.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{ProjectName}", projName);
            template = template.Replace("{ClassName}", CurrentTable.Name);
            sb.AppendLine(template);

            return sb;
        }
        #endregion
        #region silverlight services

        public StringBuilder GetSilverlightViewModel()
        {
            StringBuilder sb = new StringBuilder();
            Assembly assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.SLViewModel.txt");
            var rd = new System.IO.StreamReader(stream);
            var template = rd.ReadToEnd();
            template = template.Replace("{ProjectName}", projName);
            template = template.Replace("{ClassName}", CurrentTable.Name);
            sb.AppendLine(template);
            
            return sb;
        }
        #endregion
        #region Factories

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
            sb.AppendLine("   public class DataFactory : ConfigBasedFactory");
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
            sb.AppendLine(String.Format("             InitializeFactory(\"{0}\", \"{1}\");", projName + "-configuration", "DataContextAssembly"));
            sb.AppendLine("         }");
            sb.AppendLine();

            foreach (string tableName in selectedTables)
            {
                sb.AppendLine(String.Format("         public I{0}Data Get{0}Data()", tableName));
                sb.AppendLine("         {");
                sb.AppendLine(String.Format("             return this.GetInstance<I{0}Data>(\"{0}Data\");", tableName));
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
            sb.AppendLine("   public class ServiceFactory : ConfigBasedFactory");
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
            sb.AppendLine(String.Format("             InitializeFactory(\"{0}\", \"{1}\");", projName + "-configuration", "ServiceContextAssembly"));
            sb.AppendLine("         }");
            sb.AppendLine();

            foreach (string tableName in selectedTables)
            {
                sb.AppendLine(String.Format("         public I{0}Service Get{0}Service()", tableName));
                sb.AppendLine("         {");
                sb.AppendLine(String.Format("             return this.GetInstance<I{0}Service>(\"{0}Service\");", tableName));
                sb.AppendLine("         }");
            }

            sb.AppendLine("   }");
            sb.AppendLine("}");
            return sb;
        }
        #endregion
        #region wcf services

        public StringBuilder GetWCFServices()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<%@ ServiceHost Language=\"C#\" Debug=\"true\" Service=\"" + ProjName + ".Negocios." +
                          CurrentTable.Name + "Negocios\"%>");
            return sb;
        }
        #endregion
        #region details

        private string GetQualifiedName(string name)
        {
             return String.Format("{0}.{1}", GetEntityNS(), name);
        }

        private bool IsInherited()
        {
            return GetPrimaryInherited() != null;
        }

        private SelfColumn GetPrimaryInherited()
        {
            SelfColumn col = null;
            int count = 0;
            if (!(CurrentTable is Table))
                return null;
            foreach (ForeignKey key in ((Table) CurrentTable).ForeignKeys)
            {
                foreach (ForeignKeyColumn columnKey in key.Columns)
                {
                    if (((Table) CurrentTable).Columns[columnKey.Name].InPrimaryKey)
                    {

                        col = new SelfColumn()
                        {
                            Column = ((Table) CurrentTable).Columns[columnKey.Name],
                            ForeignKey = key,
                            ForeignKeyColumn = columnKey
                        };                        
                        count++;
                      }

                }
            }
            if (count > 1)
                return null;
            return col;
        }

        private Column GetPrimary()
        {
            foreach(Column c in CurrentTable.Columns)
            {
                if(c.InPrimaryKey && c.Identity)
                    return c;                
            }
            return null;
        }

        private bool IsComposite()
        {
            int count = 0;
            if (!(CurrentTable is Table))
                return false;
            foreach (Column c in (CurrentTable as Table).Columns)
            {
                if (c.InPrimaryKey && !c.Identity)
                    count++;
            }
            return count>1;
        }

        private bool IsIdentity()
        {
            int count = 0;
            foreach (Column c in CurrentTable.Columns)
            {
                if (c.InPrimaryKey && c.Identity)
                    count++;
            }
            return count == 1;
        }

        private XElement GetClass()
        {
            XElement cl = null;
            if (IsIdentity() | IsComposite() || CurrentTable is View)
            {
                cl = new XElement(nh + "class");
            }

            else if (IsInherited())
            {
                cl = new XElement(nh + "joined-subclass");
                SelfColumn primary = GetPrimaryInherited();
                if (primary == null)
                    throw new Exception("Invalid relationship");
                cl.SetAttributeValue("extends", GetQualifiedName(primary.ForeignKey.ReferencedTable));
            }
            if (cl == null)
                throw new Exception("Unkown table Modeling "+CurrentTable.Name);
            cl.SetAttributeValue("name", GetQualifiedName(CurrentTable.Name));
            cl.SetAttributeValue("table", CurrentTable.Name);

            return cl;
        }

        private List<SelfColumn> ReadForeignKeys()
        {
            List<SelfColumn> lista = new List<SelfColumn>();
            if (!(CurrentTable is Table))
                return lista;
            foreach (ForeignKey key in (CurrentTable as Table).ForeignKeys)
            {
                foreach (ForeignKeyColumn column in key.Columns)
                {
                    if (!(CurrentTable as Table).Columns[column.Name].InPrimaryKey)
                        lista.Add(new SelfColumn() {Column = (CurrentTable as Table).Columns[column.Name],ForeignKey = key,ForeignKeyColumn = column});
                }
            }
            return lista;
        }

        private XElement GetTypeElement(Column column)
        {
            return typeMapping.Elements().FirstOrDefault(elm => elm.Name.LocalName.Equals(column.DataType.SqlDataType.ToString()));

        }

        private string GetMapColumnType(Column column)
        {
            var element = GetTypeElement(column);
            if (element == null)
                throw new Exception("Could not Find element for " + column.DataType.SqlDataType.ToString());
            var attrib = element.Attribute("nh");
            if (attrib == null)
                throw new Exception("Could not Find mapping nh attribute for " + column.DataType.SqlDataType.ToString());
            return attrib.Value;
        }

        private string GetColumnType(Column column)
        {
            var element = GetTypeElement(column);
            if (element == null)
                throw new Exception("Could not Find element for " + column.DataType.SqlDataType.ToString());
            var attrib = element.Attribute("c");
            if (attrib == null)
                throw new Exception("Could not Find c attribute for " + column.DataType.SqlDataType.ToString());
            var tp = attrib.Value;
            if (column.Nullable && (!tp.Equals("string") && !tp.Equals("byte[]")) )
                tp = tp + "?";
            return tp;           
                   
        }
       
         public string ProjName
        {
            get { return projName; }
            set { projName = value; }
        }

        public String AssociationSufix { get { return sufix; } set { sufix = value; } }
        #endregion

        #region app.config

         public StringBuilder GetAppconfig()
         {
             StringBuilder sb = new StringBuilder();
             Assembly assembly = Assembly.GetExecutingAssembly();
             var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.Classic.AppConfig.txt");
             var rd = new System.IO.StreamReader(stream);
             var template = rd.ReadToEnd().Replace("[ProjectName]", projName);
             sb.Append(template);

             return sb;
         }


         public StringBuilder GetAppconfigEntityFramework()
         {
             CommonProperties cP = Singleton<CommonPropertiesPresenter>.GetInstance().GetFirstProperties();

             StringBuilder sb = new StringBuilder();
             Assembly assembly = Assembly.GetExecutingAssembly();
             var stream = assembly.GetManifestResourceStream("Braradex.Apps.Mapper.Windows.Templates.EntityFramework.AppconfigEF.txt");
             var rd = new System.IO.StreamReader(stream);
             var template = rd.ReadToEnd().Replace("[ProjectName]", projName);
             template = template.Replace("[Server]",cP.ServidorBD);
             template = template.Replace("[DataBase]", cP.BaseDatos);
             template = template.Replace("[User]", cP.Usuario);
             template = template.Replace("[Password]", cP.Clave);

             sb.Append(template);

             return sb;
         }
         #endregion

        public StringBuilder GetEFDBContext(List<string> tables)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("using System;");
            sb.AppendLine("using "+GetEntityNS()+";");
            sb.AppendLine();

            sb.AppendLine("namespace " + GetDataImplNS());
            sb.AppendLine("{");
            sb.AppendLine(String.Format("   public class MyDBContext : Braradex.DataAccess.EF.EFDBContext", new object[0]));
            sb.AppendLine("   {");
            sb.AppendLine("     ");
            foreach (string tbl in tables)
            {
                sb.AppendLine("       public System.Data.Entity.DbSet<"+tbl+"> "+tbl+" { get; set; }");
            }
            sb.AppendLine("     ");
            sb.AppendLine(String.Format("   protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)", new object[0]));
            sb.AppendLine("   {");
            sb.AppendLine(String.Format("       modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();", new object[0]));

            sb.AppendLine(modelExplicitDefinition.ToString());

            sb.AppendLine("   }");
            sb.AppendLine("     ");
            sb.AppendLine("   }");
            sb.AppendLine("}");

            return sb;
        }
    }
}
