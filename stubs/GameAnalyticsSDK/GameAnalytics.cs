// Stand-in for the GameAnalytics SDK: a plain recorder of the settings and events sent to it.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public class GA_Resource
    {
        public enum GAResourceFlowType { GAResourceFlowTypeSource = 1, GAResourceFlowTypeSink = 2 }
    }

    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        /// <summary>
        /// Each call here only adds its name and arguments to Events; the GameAnalytics SDK itself
        /// sends such settings and events on to the GameAnalytics service.
        /// </summary>
        static void Record(string name, params object[] args)
        {
            Events.Add(name + "(" + string.Join(", ", args) + ")");
        }

        public static void ConfigureAvailableResourceCurrencies(params string[] currencies) { Record("ConfigureAvailableResourceCurrencies", currencies); }
        public static void ConfigureAvailableResourceItemTypes(params string[] itemTypes) { Record("ConfigureAvailableResourceItemTypes", itemTypes); }
        public static void ConfigureAvailableCustomDimensions01(params string[] dimensions) { Record("ConfigureAvailableCustomDimensions01", dimensions); }
        public static void Initialize(string gameKey, string secretKey) { Record("Initialize", gameKey, secretKey); }
        public static void SetCustomDimension01(string dimension) { Record("SetCustomDimension01", dimension); }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record("NewResourceEvent", flowType, currency, amount, itemType, itemId);
        }

        public static void NewDesignEvent(string eventName, float eventValue) { Record("NewDesignEvent", eventName, eventValue); }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01) { Record("NewProgressionEvent", status, progression01); }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score) { Record("NewProgressionEvent", status, progression01, score); }
        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02) { Record("NewProgressionEvent", status, progression01, progression02); }
    }
}
