// Stand-in for Microsoft ReportViewer's local report (Microsoft.Reporting.WebForms), with only the
// members that 008 calls. It is no report renderer: Render writes the literal texts of the
// report definition's Value elements, one a line, as a one-page PDF, an HTML page or
// tab-separated Excel text, each with its format's mime type.
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WebForms
{
    public sealed class Warning
    {
        public string Message { get; set; }
    }

    public class ReportViewer
    {
        private readonly LocalReport localReport = new LocalReport();

        public LocalReport LocalReport
        {
            get { return localReport; }
        }
    }

    public class LocalReport
    {
        private string definition;

        public static PermissionSet BasePermissions { get; private set; }

        /// <summary>
        /// This stub only stores the permission set and evaluates no expressions, as Render skips
        /// values starting with "="; Microsoft's LocalReport applies it to the app domain that
        /// evaluates report expressions.
        /// </summary>
        public static void SetBasePermissionsForSandboxAppDomain(PermissionSet permissions)
        {
            BasePermissions = permissions;
        }

        /// <summary>
        /// A definition file, read when the report renders unless a definition was loaded.
        /// </summary>
        public string ReportPath { get; set; }

        public void LoadReportDefinition(TextReader reader)
        {
            definition = reader.ReadToEnd();
        }

        public void Refresh()
        {
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            string source = definition ?? File.ReadAllText(ReportPath);
            var lines = XDocument.Parse(source).Descendants().Where(e => e.Name.LocalName == "Value" && !e.Value.StartsWith("="))
                .Select(e => e.Value).ToArray();
            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Pdf(lines);
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return Encoding.UTF8.GetBytes(string.Join("\n", lines.Select(l => l.Replace('\t', ' '))) + "\n");
                case "HTML4.0":
                    mimeType = "text/html";
                    fileNameExtension = "html";
                    return Encoding.UTF8.GetBytes("<html><body>" + string.Concat(lines.Select(l => "<p>" + System.Net.WebUtility.HtmlEncode(l) + "</p>")) + "</body></html>");
                default:
                    throw new NotSupportedException("Specified format is not supported: " + format);
            }
        }

        private static byte[] Pdf(string[] lines)
        {
            var text = new StringBuilder("BT /F1 12 Tf 50 800 Td 14 TL");
            foreach (var line in lines)
                text.Append(" (" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            text.Append(" ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = Encoding.ASCII.GetByteCount(pdf.ToString());
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
