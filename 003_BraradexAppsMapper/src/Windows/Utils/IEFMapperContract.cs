/*
 * Declares what an implementing class must supply: a current SMO table or view, three settings,
 * and methods that return text in StringBuilder instances, except GetDTOService and
 * GetSilverlightEntityNS, which return plain strings. Most methods take no arguments, so anything
 * they depend on has to come from the implementer's own state, such as CurrentTable.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.Smo;

namespace Braradex.Apps.Mapper.Windows.Utils
{
    public interface IEFMapperContract
    {
        /// <summary>
        /// TableViewBase is the SMO base class shared by Table and View, so either one can be
        /// assigned here.
        /// </summary>
        TableViewBase CurrentTable { get; set; }

        StringBuilder GetBusinessImplService();

        StringBuilder GetBusinessService();

        StringBuilder GetExceptionsLayer();

        /// <summary>
        /// This method and GetEFDBContext are the only members that take input, in each case a list
        /// of table names.
        /// </summary>
        StringBuilder GetDataFactory(List<string> selectedTables);

        StringBuilder GetDataLayer();

        StringBuilder GetDataLayerImpl();

        StringBuilder GetDTOImplementation();

        string GetDTOService();

        StringBuilder GetDTOServiceClient();

        StringBuilder GetEntity();

        StringBuilder GetServiceLayer();

        StringBuilder GetServiceLayerImpl();

        StringBuilder GetSilverlightEntity();

        StringBuilder GetSilverlightDataService();

        StringBuilder GetSilverlightViewModel();

        StringBuilder GetAppconfig();

        StringBuilder GetAppconfigEntityFramework();

        StringBuilder GetWCFServices();

        string GetSilverlightEntityNS();

        bool IncludeAssociations { get; set; }

        string ProjName { get; set; }

        string AssociationSufix { get; set; }

        StringBuilder GetEFDBContext(List<string> tables);
    }
}
