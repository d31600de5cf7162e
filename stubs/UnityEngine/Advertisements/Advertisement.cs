// Stand-in for the Unity Ads module (UnityEngine.Advertisements): the game imports the namespace and calls nothing of
// it; there is no ad network here, so nothing is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
