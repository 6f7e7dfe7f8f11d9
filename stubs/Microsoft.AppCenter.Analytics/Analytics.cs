// Stand-in for the Microsoft.AppCenter.Analytics package (not served here): events are written as
// one System.Diagnostics.Trace line each (category "AppCenter"), nothing is sent. A program that
// wants to see them adds a trace listener.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static volatile bool enabled = true;

        public static Task SetEnabledAsync(bool enabled)
        {
            Analytics.enabled = enabled;
            return Task.CompletedTask;
        }

        /// <summary>Writes the event to the trace log, unless analytics is disabled.</summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!enabled)
            {
                return;
            }

            var details = properties == null ? string.Empty : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            Trace.WriteLine($"Event {name} {{{details}}}", "AppCenter");
        }
    }
}
