// Stand-in for the phone's side of the maker's Java plug-ins (com.rentelor.<Class>) that
// AndroidJavaObject reaches: it records each call and answers nothing, and Call<bool> with false.
// Callbacks reach the game as the plug-ins send them: a message with JSON to a named Unity object.
using System.Collections.Generic;
using UnityEngine;

namespace Android
{
    public static class Phone
    {
        public static readonly List<string> Calls = new List<string>();

        internal static object Call(string className, string methodName, object[] args)
        {
            Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return false;
        }

        // What UnitySendMessage does on the phone: the named object gets the message with its text.
        public static void SendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, message);
        }
    }
}
