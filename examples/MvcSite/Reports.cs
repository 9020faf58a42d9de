/*
 * Renders a products report from the site's .rdlc layout in two ways. ProductsReport takes its
 * layout from its LayoutReport attribute, which SiteReportReader turns into a file path, and hands
 * back the content and MIME type that the Products action returns as a file. The other actions
 * build a ReportViewer on the same layout file and let Report render it as PDF, Excel or HTML.
 */
using System.Web.Hosting;
using System.Web.Mvc;
using Braradex.Reporting.Builders.Microsoft;
using Braradex.Reporting.Microsoft;
using Braradex.Reporting.Utils;
using Microsoft.Reporting.WebForms;

namespace MvcSite
{
    /// <summary>
    /// The reader class that Web.config names: points the report at its layout file in the site.
    /// </summary>
    public class SiteReportReader : ILocalReportEmbeddedReader
    {
        public void Read(LocalReport localReport, string reportDesignAttributeName)
        {
            // MapPath turns the attribute's app-relative path, such as ~/Reports/Products.rdlc,
            // into a physical path on the server.
            localReport.ReportPath = HostingEnvironment.MapPath(reportDesignAttributeName);
        }
    }

    [LayoutReport("~/Reports/Products.rdlc")]
    public class ProductsReport : ReportRenderator
    {
        public override void PrepareReport()
        {
        }
    }

    public class ReportsController : Controller
    {
        /// <summary>
        /// Each action gets a new viewer pointed at the same layout file.
        /// </summary>
        private ReportViewer Viewer()
        {
            var viewer = new ReportViewer();
            viewer.LocalReport.ReportPath = Server.MapPath("~/Reports/Products.rdlc");
            return viewer;
        }

        public ActionResult Products(string format = null)
        {
            var content = new ProductsReport { RenderFormat = format }.RenderReport();
            return File(content.Content, content.MimeType);
        }

        public void Pdf() { Report.RenderToPDF(Viewer()); }

        public void Excel() { Report.RenderToExcel(Viewer()); }

        public void Html() { Report.Render(Viewer(), RenderFormatType.Html); }

        public void Localized()
        {
            var viewer = new ReportViewer();
            viewer.LocalReport.ReportPath = "Reports\\Products.rdlc";
            // The culture translator is applied to the LocalReport before it is rendered.
            Report.LocalizeCultureTranslator(viewer.LocalReport);
            Report.Render(viewer, RenderFormatType.Html);
        }
    }
}
