// Stand-in for the phone's side of the maker's Java plug-ins (com.rentelor.<Class>) that
// AndroidJavaObject reaches: it records each call, answers Call<bool> with false and nothing else,
// except billing: every purchase and restore is answered as not paid, unless a test's own call
// (PayNext) says otherwise. Callbacks reach the game as the plug-ins send them: a message with JSON
// to the Unity object the plug-in was given. The host answers alerts and the store through it too.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Android
{
    public static class Phone
    {
        public static readonly List<string> Calls = new List<string>();

        // The Unity object each plug-in calls back, as its calls named it.
        static readonly Dictionary<string, string> s_unityObjects = new Dictionary<string, string>();
        static bool s_payNext;

        internal static object Call(string className, string methodName, object[] args)
        {
            Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");

            JsonObject json = args.Length == 1 && args[0] is string && ((string)args[0]).TrimStart().StartsWith("{")
                ? JsonNode.Parse((string)args[0]) as JsonObject : null;
            if (json != null && json["unityObjectName"] != null)
                s_unityObjects[className] = (string)json["unityObjectName"];

            if (className == "com.rentelor.OGIap" && (methodName == "PurchaseProduct" || methodName == "RestoreProduct"))
            {
                bool paid = s_payNext;
                s_payNext = false;
                Callback(className, new JsonObject { ["methodName"] = "On" + methodName + "Complete", ["productId"] = (string)json["productId"], ["isSuccess"] = paid });
            }
            return false;
        }

        // A test's own call: the store answers the next purchase or restore as paid.
        public static void PayNext() { s_payNext = true; }

        // The player picks a button of the alert shown: 0 is the first button (the cancel one, if any).
        public static void ChooseAlertButton(int buttonIndex)
        {
            Callback("com.rentelor.OGNativeAlert", new JsonObject { ["methodName"] = "OnAlertDismissed", ["buttonIndex"] = buttonIndex });
        }

        // The player closes the in-app store.
        public static void CloseAppStore()
        {
            Callback("com.rentelor.OGNativeAppStore", new JsonObject { ["methodName"] = "OnAppStoreClosed" });
        }

        static void Callback(string className, JsonObject json)
        {
            string objectName;
            if (s_unityObjects.TryGetValue(className, out objectName)) SendMessage(objectName, "JniCallback", json.ToJsonString());
        }

        // What UnitySendMessage does on the phone: the named object gets the message with its text.
        public static void SendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, message);
        }
    }
}
