// Stand-in for App Center's Crashes (not served here): the outside crash service is not reachable, so each
// tracked error goes to the trace log.
using System.Diagnostics;

namespace Microsoft.AppCenter.Crashes;

public static class Crashes
{
    public static void TrackError(Exception exception) => Trace.TraceError($"Crashes.TrackError: {exception}");
}
