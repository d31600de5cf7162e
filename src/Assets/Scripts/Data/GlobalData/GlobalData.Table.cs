using Assets.ExternalAssets.DorlaVia.CupSystem.Table;
using Assets.Scripts.Core.Saving;

namespace Assets.Scripts.Data
{
    // The stand-alone cup table (TableTester and the plain table displays read it).
    public static partial class GlobalData
    {
        public static JSDataStorage<TableSO> TableDS { get { return Storage<TableSO>("tbdt", "tabulka"); } }

        public static TableSO TableData { get { return TableDS.Data; } }
    }
}
