/*
 * Declares what an implementing class must supply: a current SMO table or view, three settings,
 * and methods that mostly return StringBuilder text. GetDTOService and GetSilverlightEntityNS
 * return strings instead, and GetMapping returns an XElement. Only GetDataFactory takes input, a
 * list of table names, so the other methods can only draw on the implementer's own state.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.Smo;

namespace Braradex.Apps.Mapper.Windows.Utils
{
    public interface IMapperContract
    {
        TableViewBase CurrentTable { get; set; }

        StringBuilder GetBusinessImplService();

        StringBuilder GetBusinessService();

        StringBuilder GetExceptionsLayer();

        StringBuilder GetDataFactory(List<string> selectedTables);

        StringBuilder GetDataLayer();

        StringBuilder GetDataLayerImpl();

        StringBuilder GetDTOImplementation();

        string GetDTOService();

        StringBuilder GetDTOServiceClient();

        StringBuilder GetEntity();

        /// <summary>
        /// This member, GetMapping and GetAppconfigNHibernate take the place of IEFMapperContract's
        /// GetAppconfigEntityFramework and GetEFDBContext. Every other member matches that
        /// interface by name and signature.
        /// </summary>
        StringBuilder GetNHibernateConfigFile();

        /// <summary>
        /// This is the only member that returns an XML tree rather than text, so callers can query
        /// or edit it with LINQ to XML before writing it out.
        /// </summary>
        System.Xml.Linq.XElement GetMapping();

        StringBuilder GetServiceLayer();

        StringBuilder GetServiceLayerImpl();

        StringBuilder GetSilverlightEntity();

        StringBuilder GetSilverlightDataService();

        StringBuilder GetSilverlightViewModel();

        StringBuilder GetAppconfig();

        StringBuilder GetAppconfigNHibernate();

        StringBuilder GetWCFServices();

        string GetSilverlightEntityNS();

        bool IncludeAssociations { get; set; }

        string ProjName { get; set; }

        string AssociationSufix { get; set; }

    }
}
