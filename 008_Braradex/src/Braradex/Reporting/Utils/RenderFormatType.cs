/*
 * Format names passed to LocalReport.Render; PDF is the default.
 */
namespace Braradex.Reporting.Utils
{
    public class RenderFormatType
    {
        public static string PDF = "PDF";
        public static string Excel = "EXCEL";
        public static string Html = "HTML4.0";
    }
}
