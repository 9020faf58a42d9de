/*
 * Abstract base that renders a Microsoft LocalReport to a ByteContent. RenderReport defaults the
 * format to PDF, raises BeforeRender, calls the subclass's PrepareReport, renders, and then raises
 * AfterRender. The LocalReport is created on first access of the LocalReport property. Creating it
 * instantiates the reader class named in the configuration section and hands it the layout
 * resource from the concrete class's LayoutReport attribute. Both events keep their handler lists
 * with lock-free compare-and-swap loops.
 */
using Braradex.Reporting.Utils;
using Microsoft.Reporting.WebForms;
using Melvolin.Reporting.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Permissions;

namespace Braradex.Reporting.Builders.Microsoft
{
    public abstract class ReportRenderator : IReportRender
    {
        private LocalReport localReport;
        /// <summary>
        /// Called by RenderReport after BeforeRender handlers run and before Render, so the
        /// subclass can fill data sources and parameters on LocalReport.
        /// </summary>
        public abstract void PrepareReport();
        public ReportRenderator()
        {
            // Restricts the report sandbox to execution permission only; this static setting is
            // applied again by every constructed instance.
            PermissionSet permissionSet = new PermissionSet(PermissionState.None);
            permissionSet.AddPermission(new SecurityPermission(SecurityPermissionFlag.Execution));
            LocalReport.SetBasePermissionsForSandboxAppDomain(permissionSet);
        }
        public Dictionary<string, string> Parameters { get; set; }
        /// <summary>
        /// Format name handed straight to LocalReport.Render; null or empty becomes PDF when
        /// RenderReport runs.
        /// </summary>
        public string RenderFormat { get; set; }
        private void SetDefinitions(LocalReport localReport)
        {
            // A new reader is built from the configured class name; GetSection throws if the
            // section is missing, and the cast fails if that class does not implement
            // ILocalReportEmbeddedReader.
            var reader = (Braradex.Reporting.Microsoft.ILocalReportEmbeddedReader)Melvolin.Core.Reflection.CustomReflection.InstanciateObjectFromAssembly(Braradex.Reporting.Microsoft.MicrosoftEmbeddedReader.GetSection().ReaderFullClassName);
            reader.Read(localReport, ReadAttributes());
        }
        protected LocalReport LocalReport
        {
            get
            {
                // Cached after the first access, so SetDefinitions runs once per instance and
                // later accesses reuse the loaded definition.
                if (localReport == null)
                {
                    
                    localReport = new LocalReport();
                    SetDefinitions(localReport);


                }
                return localReport;
            }
        }
        private EventHandler<EventArgs> beforeRenderEvent;
        public event EventHandler<EventArgs> BeforeRender
        {
            add
            {
                EventHandler<EventArgs> handler = beforeRenderEvent;
                EventHandler<EventArgs> newHandler;

                // Reads the current list, builds the combined list, and stores it only if the
                // field still holds what was read; a concurrent change makes the loop retry with
                // the newer value.
                do
                {
                    newHandler = handler;
                    EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref beforeRenderEvent, combined, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                EventHandler<EventArgs> handler = beforeRenderEvent;
                EventHandler<EventArgs> newHandler;

                // Same retry loop as add, using Delegate.Remove; removing a handler that is not
                // subscribed leaves the list as it was.
                do
                {
                    newHandler = handler;
                    EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref beforeRenderEvent, combined, newHandler);
                }
                while (handler != newHandler);

            }
        }
        private EventHandler<EventArgs> afterRenderEvent;
        public event EventHandler<EventArgs> AfterRender
        {
            add
            {
                EventHandler<EventArgs> handler = afterRenderEvent;
                EventHandler<EventArgs> newHandler;

                do
                {
                    newHandler = handler;
                    EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref afterRenderEvent, combined, newHandler);
                }
                while (handler != newHandler);
            }
            remove
            {
                EventHandler<EventArgs> handler = afterRenderEvent;
                EventHandler<EventArgs> newHandler;

                do
                {
                    newHandler = handler;
                    EventHandler<EventArgs> combined = (EventHandler<EventArgs>)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref afterRenderEvent, combined, newHandler);
                }
                while (handler != newHandler);

            }
        }

        private ByteContent Render()
        {
            Warning[] warnings;
            string[] streams;
            string encoding;
            string extension;
            ByteContent content = new ByteContent();
            string mimeType = null;

            // Refresh runs before Render so the output reflects data set in PrepareReport.
            LocalReport.Refresh();

            // No device info is passed; of the out values only mimeType is kept, and the title is
            // always "Report".
            content.Content = LocalReport.Render(RenderFormat, null, out mimeType, out encoding, out extension, out streams, out warnings);
            content.MimeType = mimeType;
            content.Title = "Report";


            return content;
        }
        public ByteContent RenderReport()
        {
            // For example, with RenderFormat null or "", it becomes "PDF" before the events run.
            if (string.IsNullOrEmpty(RenderFormat))
                RenderFormat = RenderFormatType.PDF;

            if (beforeRenderEvent != null)
                beforeRenderEvent(this, EventArgs.Empty);

            // If PrepareReport or Render throws, AfterRender is not raised.
            PrepareReport();
            ByteContent content = Render();


            if (afterRenderEvent != null)
                afterRenderEvent(this, EventArgs.Empty);

            return content;

        }
        private string ReadAttributes()
        {
            // With false, only a LayoutReport declared on the runtime class itself counts, not one
            // on a base class.
            var attrs = GetType().GetCustomAttributes(false);
            object attr = attrs.FirstOrDefault(att => att is LayoutReport);
            if (attr == null) throw new Exception(string.Format("LayoutReport attribute is needed on {0}", GetType().FullName));
            return ((LayoutReport)attr).LayoutResource;
        }
    }
}
