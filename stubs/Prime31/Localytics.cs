// Stand-in for Prime31's Localytics plug-in and its MonoBehaviourGUI helper: plain recorders of
// the calls made to them.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour
    {
        protected void beginColumn() { }
        protected void endColumn() { }
    }

    public static class Localytics
    {
        /// <summary>
        /// Calls exists only in this stub: each method records its name and arguments here and
        /// sends nothing to Localytics.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public static void init(string appKey) { Calls.Add("init " + appKey); }
        public static void setCustomDimension(int index, string value) { Calls.Add("setCustomDimension " + index + " " + value); }
        public static void startSession() { Calls.Add("startSession"); }
        public static void setCustomerId(string customerId) { Calls.Add("setCustomerId " + customerId); }
        public static void setLoggingEnabled(bool enabled) { Calls.Add("setLoggingEnabled " + enabled); }
        public static void tagEvent(string eventName) { Calls.Add("tagEvent " + eventName); }
        public static void tagEventWithAttributes(string eventName, Dictionary<string, string> attributes)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in attributes) pairs.Add(pair.Key + "=" + pair.Value);
            Calls.Add("tagEventWithAttributes " + eventName + " " + string.Join(",", pairs));
        }
    }
}
