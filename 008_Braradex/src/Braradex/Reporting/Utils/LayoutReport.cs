/*
 * Attribute carrying a layout resource name. ReportRenderator reads it from the concrete renderer
 * class to load the report.
 */
namespace Braradex.Reporting.Utils
{
    using System;

    [AttributeUsage(AttributeTargets.All)]
    public class LayoutReport : Attribute
    {
        private readonly string layoutResource;
        public String LayoutResource { get { return layoutResource; } }
        public LayoutReport(string layoutResource)
        {
            this.layoutResource = layoutResource;
        }
    }
}
