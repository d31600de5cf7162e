// Stand-in for the AppsFlyer attribution SDK: it starts once the developer key and the app id are set; after that
// every tracked event is recorded locally, one line per event ("name key=value ..."), in appsflyer.log under
// Application.persistentDataPath. Events tracked before the start are dropped, as the SDK cannot send them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    private static string s_DevKey;
    private static string s_AppId;

    public static bool IsStarted
    {
        get { return !string.IsNullOrEmpty(s_DevKey) && !string.IsNullOrEmpty(s_AppId); }
    }

    public static void setAppsFlyerKey(string key)
    {
        s_DevKey = key;
    }

    public static void setAppID(string appID)
    {
        s_AppId = appID;
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        if (!IsStarted)
        {
            Debug.LogWarning("AppsFlyer is not started; event " + eventName + " dropped");
            return;
        }
        string line = string.Join(" ", new[] { eventName }.Concat(eventValues.Select(p => p.Key + "=" + p.Value)));
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "appsflyer.log"), line + "\n");
    }
}
