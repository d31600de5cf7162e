using Assets.ExternalAssets.DorlaVia.CupSystem.Spider;
using Assets.Scripts.Core.Saving;

namespace Assets.Scripts.Data
{
    // The stand-alone cup spider (SpiderTester and the plain spider displays read it).
    public static partial class GlobalData
    {
        public static JSDataStorage<SpiderSO> SpiderDS { get { return Storage<SpiderSO>("spdt", "pavuk"); } }

        public static SpiderSO SpiderData { get { return SpiderDS.Data; } }
    }
}
