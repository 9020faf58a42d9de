/*
 * Renders reports through ReportRenderator, which takes the layout named by a class's LayoutReport
 * attribute and loads it through EmbeddedRdlcReader from this assembly's resources. RenderReport
 * raises BeforeRender, calls PrepareReport and then raises AfterRender. RenderFormat picks the
 * output type of the next call. A class without the attribute throws an Exception whose message
 * names the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Braradex.Reporting.Builders.Microsoft;
using Braradex.Reporting.Microsoft;
using Braradex.Reporting.Utils;
using Microsoft.Reporting.WebForms;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The reader class that the test configuration names: loads the layout from this assembly's
    /// embedded resources.
    /// </summary>
    public class EmbeddedRdlcReader : ILocalReportEmbeddedReader
    {
        public void Read(LocalReport localReport, string reportDesignAttributeName)
        {
            // The attribute's text is used as the full resource name; for an unknown name the
            // stream is null and the StreamReader constructor throws.
            using (var reader = new StreamReader(typeof(EmbeddedRdlcReader).Assembly.GetManifestResourceStream(reportDesignAttributeName)))
                localReport.LoadReportDefinition(reader);
        }
    }

    [LayoutReport("Backend.Tests.Reports.Sales.rdlc")]
    public class SalesReport : ReportRenderator
    {
        /// <summary>
        /// Records the order in which the render hooks run.
        /// </summary>
        public readonly List<string> Steps = new List<string>();

        public override void PrepareReport()
        {
            Steps.Add("prepare");
        }
    }

    public class UnlaidReport : ReportRenderator
    {
        public override void PrepareReport()
        {
        }
    }

    public class ReportingTests
    {
        [Fact]
        public void ReportRenderatorRendersEachFormatFromTheConfiguredReader()
        {
            var report = new SalesReport();
            report.BeforeRender += (s, e) => report.Steps.Add("before");
            report.AfterRender += (s, e) => report.Steps.Add("after");

            var pdf = report.RenderReport();
            // Handlers for BeforeRender run ahead of PrepareReport and handlers for AfterRender
            // after it.
            Assert.Equal(new[] { "before", "prepare", "after" }, report.Steps);
            Assert.Equal("application/pdf", pdf.MimeType);
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(pdf.Content));
            // Parentheses inside a PDF string are escaped with backslashes, hence \( and \) around
            // the text.
            Assert.Contains("(North \\(all stores\\)) '", Encoding.ASCII.GetString(pdf.Content));

            report.RenderFormat = RenderFormatType.Excel;
            var excel = report.RenderReport();
            Assert.Equal("application/vnd.ms-excel", excel.MimeType);
            // The Excel output, read as UTF-8, is the report's text lines, each ending in \n.
            Assert.Equal("Sales report\nNorth (all stores)\n", Encoding.UTF8.GetString(excel.Content));

            report.RenderFormat = RenderFormatType.Html;
            Assert.Contains("<p>Sales report</p>", Encoding.UTF8.GetString(report.RenderReport().Content));
            // The report's expressions run with execution rights only.
            Assert.False(LocalReport.BasePermissions.IsUnrestricted());
        }

        [Fact]
        public void ReportWithoutLayoutThrowsItsMessage()
        {
            var error = Assert.Throws<Exception>(() => new UnlaidReport().RenderReport());

            // The message names the full type name of the class that lacks the attribute.
            Assert.Equal("LayoutReport attribute is needed on Backend.Tests.UnlaidReport", error.Message);
        }
    }
}
