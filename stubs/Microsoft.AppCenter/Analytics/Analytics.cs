// Stand-in for App Center's Analytics (not served here): the outside analytics service is not reachable, so each
// event, with its properties, goes to the trace log.
using System.Diagnostics;

namespace Microsoft.AppCenter.Analytics;

public static class Analytics
{
    public static void TrackEvent(string name, Dictionary<string, string> properties = null) =>
        Trace.TraceInformation(properties is null
            ? $"Analytics.TrackEvent: {name}"
            : $"Analytics.TrackEvent: {name} {string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"))}");
}
