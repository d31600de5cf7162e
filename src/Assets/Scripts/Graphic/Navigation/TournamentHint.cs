/*
 * Shows a badge with the number of stored tournament history entries. The count is refreshed
 * whenever any window starts closing, and once per visit away from the level screen: entering the
 * level screen only rearms the check, and the first screen change after that does the refresh.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Navigation
{
    public class TournamentHint : MonoBehaviour
    {
        public GameObject Hint;
        public Text Number;

        /// <summary>
        /// Starts false, so the very first screen change also refreshes the count.
        /// </summary>
        bool _checked = false;

        void Start()
        {
            Game.ScreenMgr.OnScreenChangedSignal.AddListener(OnScreenChanged);
            Game.WindowMgr.OnWindowEventSignal.AddListener(OnWindowChanged);
        }

        void OnDestroy()
        {
            if (Game.ScreenMgr != null)
            {
                Game.ScreenMgr.OnScreenChangedSignal.RemoveListener(OnScreenChanged);
            }
            if (Game.WindowMgr)
            {
                Game.WindowMgr.OnWindowEventSignal.RemoveListener(OnWindowChanged);
            }
        }

        void OnWindowChanged(WindowEventType type, WindowDetail detail)
        {
            if (type == WindowEventType.Closing)
            {
                UpdateHint();
            }
        }

        void OnScreenChanged(string screenID)
        {
            if (screenID == ScreenIDs.LEVEL_SCREEN)
            {
                _checked = false;
                return;
            }
            if (!_checked)
            {
                UpdateHint();
                _checked = true;
            }
        }

        void UpdateHint()
        {
            // Any missing link in the stats chain counts as zero, which hides the hint; the number
            // text is written even then.
            int count = 0;
            if (GlobalData.StatsData != null
                && GlobalData.StatsData.TournamentHistories != null
                && GlobalData.StatsData.TournamentHistories.Histories != null)
            {
                count = GlobalData.StatsData.TournamentHistories.Histories.Length;
            }
            Hint.SetActive(count > 0);
            Number.text = count.ToString();
        }
    }
}
