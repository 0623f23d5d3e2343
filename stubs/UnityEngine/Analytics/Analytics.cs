// Stand-in for UnityEngine.Analytics: custom events are printed with their values instead of being sent.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null ? "" : string.Join(", ", eventData.Select(
                p => p.Key.Trim() + " = " + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Debug.Log("Analytics event '" + customEventName + "': " + values);
            return AnalyticsResult.Ok;
        }
    }
}
