// Stand-in for Unity Ads (UnityEngine.Advertisements), plain: once initialised a video is ready,
// Show plays it, and the host ends it (Close), the result reported through the show's callback.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool s_initialized;
        static ShowOptions s_playing;

        public static void Initialize(string gameId)
        {
            s_initialized = true;
            s_playing = null;
        }

        public static bool IsReady() { return s_initialized && s_playing == null; }

        public static void Show(ShowOptions showOptions)
        {
            if (IsReady()) s_playing = showOptions;
            else showOptions.resultCallback(ShowResult.Failed);
        }

        // The player closes the video: Finished when watched to the end, Skipped before (the host's part).
        public static void Close(ShowResult result)
        {
            ShowOptions played = s_playing;
            s_playing = null;
            if (played != null) played.resultCallback(result);
        }
    }
}
