// Stand-in for the Umeng analytics SDK, not a rebuild of it: each event is written to the log.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void PageEnd(string page) { Debug.Log("Umeng PageEnd " + page); }
    }

    public static class GA
    {
        public static void StartLevel(string level) { Debug.Log("Umeng StartLevel " + level); }
    }
}
