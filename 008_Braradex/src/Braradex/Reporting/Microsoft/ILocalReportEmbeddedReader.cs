/*
 * Implementations fill a LocalReport using the layout name ReportRenderator passes.
 */
using Microsoft.Reporting.WebForms;

namespace Braradex.Reporting.Microsoft
{
    public interface ILocalReportEmbeddedReader
    {
        void Read(LocalReport localReport,string reportDesignAttributeName);
    }
}
