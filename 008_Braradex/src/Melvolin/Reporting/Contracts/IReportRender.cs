/*
 * Contract for rendering a report to ByteContent, with events raised before and after rendering,
 * plus settable format and parameters.
 */
using Braradex.Reporting.Utils;
using System;
using System.Collections.Generic;

namespace Melvolin.Reporting.Contracts
{
    public interface IReportRender
    {
        event EventHandler<EventArgs> BeforeRender;
        event EventHandler<EventArgs> AfterRender;

        ByteContent RenderReport();

        string RenderFormat { get; set; }
        Dictionary<string,string> Parameters { get; set; }
    }
}
