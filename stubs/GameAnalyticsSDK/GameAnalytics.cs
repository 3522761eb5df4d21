// Stand-in for the GameAnalytics SDK: a plain recorder of the events sent to it.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public class GA_Resource
    {
        public enum GAResourceFlowType { GAResourceFlowTypeSource = 1, GAResourceFlowTypeSink = 2 }
    }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();
    }
}
