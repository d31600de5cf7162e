/*
 * Fills its own transform with one entry row per match in the history board held by
 * PlayfabManager. OnEnable subscribes to PlayfabManager's history-loaded signal, so a load that
 * finishes while this object is disabled is not shown. When the signal fires, existing rows are
 * destroyed, a coroutine builds the new rows, and LoadingPopUp is hidden.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem;
using Assets.Scripts.Core;
using Assets.Scripts.Playfab;
using Assets.Scripts.UI;
using Assets.Scripts.Utils.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Historyboard
{
    public class HistoryboardDisplayController : MonoBehaviour
    {
        public ScrollRect scroll;
        public Color ColorWin;
        public GameObject EntryPrefab;
        public GameObject LoadingPopUp;
        public Button GlobalButton;

        public enum Showed
        {
            none,
            Global,
            YourPos
        };

        public Showed showedLeaderBoard = Showed.YourPos;

        private void OnEnable()
        {
            Singleton<PlayfabManager>.Instance.SignalOnHistoryboardLoaded.AddListener(OnHistoryboardLoaded);
        }

        private void OnDisable()
        {
            Singleton<PlayfabManager>.Instance.SignalOnHistoryboardLoaded.RemoveListener(OnHistoryboardLoaded);
        }

        private void UpdateShowedLeaderBoard()
        {
            InitializeFromLeaderboard(Singleton<PlayfabManager>.Instance.board);
        }

        private void OnHistoryboardLoaded()
        {
            UpdateShowedLeaderBoard();
            LoadingPopUp.SetActive(false);
        }

        private void InitializeFromLeaderboard(PlayfabManager.Historyboard historyboard)
        {
            // Iterates children backwards, and the old rows are destroyed before new ones are
            // instantiated under the same transform.
            for (int i = this.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            StartCoroutine(setData(historyboard));
        }

        IEnumerator setData(PlayfabManager.Historyboard historyboard)
        {
            // Walks Matches from last to first, so the last match becomes the first row.
            for (int i = historyboard.Matches.Length - 1; i >= 0; i--)
            {
                PlayfabManager.Match entry = historyboard.Matches[i];
                GameObject go = Instantiate(EntryPrefab, transform, false);
                HistoryboardEntryDisplay entryDisplay = go.GetComponent<HistoryboardEntryDisplay>();
                // When the player is the initiator the player's name comes first; otherwise the
                // opponent's name comes first.
                string firstname = (entry.Initiator ? Singleton<PlayfabManager>.Instance.PlayerName : entry.Oname);
                string secondname = (entry.Initiator ? entry.Oname : Singleton<PlayfabManager>.Instance.PlayerName);
                // Yscore is printed first when the first name is the player's. With Yscore 3 and
                // Oscore 1 an initiator sees "3:1" and a non-initiator sees "1:3", unless Oname
                // equals the player's name.
                string score = firstname == Singleton<PlayfabManager>.Instance.PlayerName ? entry.Yscore.ToString() + ":" + entry.Oscore.ToString() :
                entry.Oscore.ToString() + ":" + entry.Yscore.ToString();
                entryDisplay.Initialize(firstname, secondname, score, entry.Crowns, entry.OID, entry.Oname, entry.Revenge, entry.ID, entry.Country, entry.Initiator);
                // Yields one frame after each even index. Five matches (i = 4..0) yield after 4, 2
                // and 0, spreading instantiation over three frames.
                if (i %2 == 0) { yield return null; }
            }
        }       
    }
}
