/*
 * Shows or hides its objects by the player's matches won, and switches them all on once the
 * tutorial-completed signal fires.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class NewObjectDisabler : AObjectDisabler
    {
        [Header("Conditions")]
        public bool CheckMinMatchesWon;

        [ConditionalHide("CheckMinMatchesWon")]
        public int MatchesWonRequired;

        protected override void RegisterListeners()
        {
            Singleton<PlayfabManager>.Instance.SignalTutorialCompleted.AddListener(TutorialComp);
        }

        protected override void UnregisterListeners()
        {
            Singleton<PlayfabManager>.Instance.SignalTutorialCompleted.RemoveListener(TutorialComp);
        }

        /// <summary>
        /// Enables the objects and zeroes the threshold, so any later Reevaluate compares
        /// MatchesWon with 0 instead of the configured value.
        /// </summary>
        void TutorialComp()
        {
            SetObjects(true);
            MatchesWonRequired = 0;
        }

        /// <summary>
        /// returns true if has some objects disabled
        /// </summary>
        public override bool Reevaluate()
        {
            // With the check off nothing is hidden. Example: MatchesWonRequired 3 and MatchesWon 2
            // give 2 < 3, so SetObjects gets false and the method returns true.
            bool someDisabled = false;

            if (CheckMinMatchesWon)
            {
                someDisabled = CheckStarsCondition();
            }

            SetObjects(!someDisabled);

            return someDisabled;
        }

        private bool CheckStarsCondition()
        {
            return GlobalData.StatsData.MatchesWon < MatchesWonRequired;
        }
    }
}
