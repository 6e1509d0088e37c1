// Stands in for Unity Analytics (UnityEngine.Analytics): each custom event is written as one output line.
using System;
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
            string line = "Analytics: " + customEventName;
            if (eventData != null && eventData.Count > 0)
                line += " {" + string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}";
            EngineHost.Log(line);
            return AnalyticsResult.Ok;
        }
    }
}
