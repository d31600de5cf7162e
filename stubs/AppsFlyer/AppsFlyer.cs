// Stand-in for the AppsFlyer attribution SDK: it takes the developer key and the app id; nothing is tracked or sent.
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appID)
    {
    }
}
