// Stand-in for Microsoft.AppCenter (Analytics and Crashes), a telemetry service that no registry
// serves here. Only the members the program calls; it sends nothing to any server.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
