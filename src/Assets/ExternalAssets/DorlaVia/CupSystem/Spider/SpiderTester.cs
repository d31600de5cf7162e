/*
 * Gives the inspector buttons that drive the shared spider save object by hand. CreateSpider
 * fetches the object from GlobalData and seeds a 16-team bracket in which "ddd" is the player's
 * team. Win and Loose settle the player's current round, SaveSpider persists it and LoadSpider
 * fetches it again.
 */
namespace Assets.ExternalAssets.DorlaVia.CupSystem.Spider {
    using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
    using Assets.Scripts.Data;

    using UnityEngine;

    public class SpiderTester : MonoBehaviour, IInspectable {
        public SpiderSO SpiderSO;

        // Use this for initialization
        private void Start() {
        }

        // Update is called once per frame
        private void Update() {
        }

        [ShowAsButton]
        public void CreateSpider() {
            SpiderSO = GlobalData.SpiderData;

            SpiderSO.InitializeSpider(SpiderSO.PLAYERS_16_SPIDER, new[] { "aaa", "bbb", "ccc", "ddd", "eee", "fff", "ggg", "hhh", "iii", "jjj", "kkk", "lll", "mmm", "nnn", "ooo", "ppp" }, "ddd");
        }

        [ShowAsButton]
        public void SaveSpider() {
            if (SpiderSO.Initialized) {
                GlobalData.SpiderDS.Save();
            }
        }

        [ShowAsButton]
        public void LoadSpider() {
            SpiderSO = GlobalData.SpiderData;
        }

        [ShowAsButton]
        public void Win() {
            // With no result passed, the player's match is scored 3:0 (0:3 in Loose), the rest of
            // the series gets random scores capped at 8, and the series advances.
            SpiderSO.CompleteCurrentSeriesByWinning(8);
        }

        [ShowAsButton]
        public void Loose() {
            SpiderSO.CompleteCurrentSeriesBySurrender(8);
        }
    }
}
