// Stand-in for the Microsoft.AppCenter.Crashes package (not served here): errors are written as
// one System.Diagnostics.Trace line each (category "AppCenter"), nothing is sent. No crash
// reporting runs, so the attachments callback is only kept.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public delegate IEnumerable<ErrorAttachmentLog> GetErrorAttachmentsCallback(ErrorReport report);

    public static class Crashes
    {
        public static GetErrorAttachmentsCallback GetErrorAttachments { get; set; }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? string.Empty : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            Trace.WriteLine($"Error {exception} {{{details}}}", "AppCenter");
        }
    }

    /// <summary>The crash a report is about.</summary>
    public class ErrorReport
    {
    }

    public class ErrorAttachmentLog
    {
        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog();
        }
    }
}
