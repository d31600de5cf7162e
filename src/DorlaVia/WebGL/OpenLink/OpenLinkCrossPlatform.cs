/*
 * Opens a web address with Application.OpenURL, either this component's Link field or any URL
 * passed to the static overload.
 */
using UnityEngine;

namespace DorlaVia.WebGL.OpenLink
{
    public class OpenLinkCrossPlatform : MonoBehaviour
    {
        public string Link;

        public void OpenLink()
        {
            OpenLink(Link);
        }

        public static void OpenLink(string url)
        {
            OpenWindow(url);
        }

        private static void OpenWindow(string url)
        {
            Application.OpenURL(url);
        }
    }
}
