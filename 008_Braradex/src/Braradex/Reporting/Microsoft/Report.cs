using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Microsoft.Reporting.WebForms;
using System.Globalization;
using Braradex.Reporting.Utils;

namespace Braradex.Reporting.Microsoft
{
    public class Report
    {
        /// <summary>
        /// Replaces literal Value, ToolTip and Label texts that carry rd:LocID with strings from
        /// the page's local resources for the current UI culture, then reloads the report from the
        /// edited XML. Nothing changes when no resource file is found.
        /// </summary>
        public static void LocalizeCultureTranslator(LocalReport report)
        {
            // Load the existing report doc
            String reportPath = report.ReportPath;
            // Only the first folder and the file name are kept: "Reports\Sub\Sales.rdlc" becomes
            // "/Reports" joined with "Sales.rdlc".
            String[] pathComponents = reportPath.Split('\\');
            String virtualFileName = Path.Combine("/" + pathComponents[0], Path.GetFileName(report.ReportPath));
            bool exist = true;

            // Check that this page exists in Local Resources
            try
            {
                // The ALL key is only a probe; any exception is taken to mean the page has no
                // local resources.
                HttpContext.GetLocalResourceObject(virtualFileName, "ALL", CultureInfo.CurrentUICulture);
            }
            catch (Exception)
            {
                exist = false;
            }

            if (exist)
            {
                // We're using embedded RDLCs - they are not found by File.Exists
                // But we don't need to use embedded RDLCs for localization, so load that ReportPath value
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // No external entities or DTDs are fetched while loading.
                doc.XmlResolver = null;
                try
                {
                    doc.Load(HttpContext.Current.Server.MapPath(VirtualPathUtility.ToAbsolute("/" + report.ReportPath)));
                }
                catch (System.Xml.XmlException)
                {
                    // A malformed layout file leaves the report as it was.
                    return;
                }

                System.Xml.XmlNamespaceManager namespaceManager = new System.Xml.XmlNamespaceManager(doc.NameTable);
                // Only elements in the 2005 report definition namespace match; other schema
                // versions give no matches and are reloaded unchanged.
                namespaceManager.AddNamespace("nm", "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition");
                namespaceManager.AddNamespace("rd", "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner");

                foreach (String tagName in new String[] { "Value", "ToolTip", "Label" })
                {
                    foreach (System.Xml.XmlNode node in
                    doc.DocumentElement.SelectNodes(String.Format("//nm:{0}[@rd:LocID]", tagName), namespaceManager))
                    {
                        string input = node.InnerText;

                        // Expressions starting with '=' are kept; empty or literal text is
                        // replaced.
                        if (string.IsNullOrEmpty(input) || !input.StartsWith("="))
                        {
                            try
                            {
                                string value = (string)HttpContext.GetLocalResourceObject(virtualFileName, node.Attributes["rd:LocID"].Value, CultureInfo.CurrentUICulture);

                                // A missing or empty resource keeps the layout text. A non-string
                                // resource is skipped through the cast exception.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    node.InnerText = value;
                                }
                            }
                            catch (InvalidCastException)
                            {
                            }
                        }
                    }
                }

                // Get the string back :)
                // Load the report definition to reset the ReportPath
                report.ReportPath = string.Empty;

                using (System.IO.StringReader reader = new System.IO.StringReader(doc.DocumentElement.OuterXml))
                {
                    report.LoadReportDefinition(reader);
                }
            }
        }

        /// <summary>
        /// Response.End stops the request with a ThreadAbortException, so code after this call does
        /// not run.
        /// </summary>
        public static void RenderToPDF(ReportViewer viewer)
        {
            HttpContext curContext = HttpContext.Current;
            
            Warning[] warnings;
            string[] streams;
            string mimeType;
            string encoding;
            string extension;

            byte[] pdfContent = viewer.LocalReport.Render(RenderFormatType.PDF, null, out mimeType, out encoding, out extension, out streams, out warnings);

            // Now that you have all the bytes representing the PDF report, buffer it and send it to the client.
            curContext.Response.Buffer = true;
            // Drops any page markup already buffered, so only the report bytes are sent.
            curContext.Response.Clear();
            curContext.Response.ContentType = mimeType;
            curContext.Response.BinaryWrite(pdfContent);
            curContext.Response.Flush();
            curContext.Response.End();
        }

        /// <summary>
        /// Same as RenderToPDF, but format must be a name ReportViewer accepts, such as a
        /// RenderFormatType value.
        /// </summary>
        public static void Render(ReportViewer viewer, string format)
        {
            HttpContext curContext = HttpContext.Current;

            Warning[] warnings;
            string[] streams;
            string mimeType;
            string encoding;
            string extension;

            byte[] content = viewer.LocalReport.Render(format, null, out mimeType, out encoding, out extension, out streams, out warnings);

            // Now that you have all the bytes representing the report, buffer it and send it to the client.
            curContext.Response.Buffer = true;
            curContext.Response.Clear();
            curContext.Response.ContentType = mimeType;
            curContext.Response.BinaryWrite(content);
            curContext.Response.Flush();
            curContext.Response.End();
        }
        public static void RenderToExcel(ReportViewer viewer)
        {
            HttpContext curContext = HttpContext.Current;

            Warning[] warnings;
            string[] streams;
            string mimeType;
            string encoding;
            string extension;

            byte[] content = viewer.LocalReport.Render(RenderFormatType.Excel, null, out mimeType, out encoding, out extension, out streams, out warnings);

            // Now that you have all the bytes representing the report, buffer it and send it to the client.
            curContext.Response.Buffer = true;
            curContext.Response.Clear();
            curContext.Response.ContentType = mimeType;
            curContext.Response.BinaryWrite(content);
            curContext.Response.Flush();
            curContext.Response.End();
        }

    }
}
