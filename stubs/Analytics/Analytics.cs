// Stand-in for Unity Analytics (UnityEngine.Analytics): a custom event is printed as
// "[analytics] name {key: value, ...}", or "[analytics] name" when it carries no data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        InvalidData
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            return CustomEvent(customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
                return AnalyticsResult.InvalidData;

            StringBuilder line = new StringBuilder("[analytics] ").Append(customEventName);
            if (eventData != null && eventData.Count > 0)
            {
                line.Append(" {");
                bool first = true;
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    if (!first)
                        line.Append(", ");
                    first = false;
                    line.Append(pair.Key).Append(": ");
                    line.Append(pair.Value == null ? "null" : Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                }
                line.Append("}");
            }

            Engine.Print(line.ToString());
            // Always Ok here once the name is non-empty, where Unity Analytics can report
            // NotInitialized while its service is not ready.
            return AnalyticsResult.Ok;
        }
    }
}
