/*
 * Computes an end-of-level coin bonus from five stat counts times per-stat rates set in the
 * inspector, shows each part and the total, and credits the total once. RewardAndDisplayBonus must
 * run first to set the sum and mark the component ready. The coins are then added either when
 * OnAnimationFinished fires, flying from the total display's position, or when the object is
 * disabled before that, so the bonus is still granted. A flag cleared on each enable limits the
 * credit to one per activation.
 */
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Data;
using Assets.Scripts.Core.Dough;

namespace Assets.Scripts.Graphic.Rewards
{
    public class AfterLevelBonusDisplay : UnityEngine.MonoBehaviour
    {
        public CurrencyDisplay Goals;
        public CurrencyDisplay PowerUps;
        public CurrencyDisplay Saves;
        public CurrencyDisplay GoalHits;
        public CurrencyDisplay Abilities;
        public CurrencyDisplayMultiplied CurrencyDisplayMultiplied;

        [UnityEngine.Space(10)]
        public int RewardGoals;
        public int RewardPowerUps;
        public int RewardSaves;
        public int RewardGoalHits;
        public int RewardAbilities;

        /// <summary>
        /// Unscaled total of all five parts; the global coin multiplier is applied only when
        /// crediting.
        /// </summary>
        private int _sum;
        private bool _rewardApplied;
        private bool _ready;

        private void OnEnable()
        {
            _rewardApplied = false;
        }

        private void OnDisable()
        {
            // Handles the panel closing before the animation finishes; a zero sum credits nothing.
            if (!_rewardApplied && _ready && _sum != 0)
            {
                ApplyReward();
            }
        }

        public void RewardAndDisplayBonus(int goals, int powerUps, int saves, int goalHits, int abilities)
        {
            _sum = 0;
            _ready = true;

            // Example: RewardGoals 10 and 3 goals give 30 coins for this row; each row is added to
            // the sum even when its display is unassigned.
            var reward = RewardGoals * goals;
            _sum += reward;
            if (Goals != null)
            {
                Goals.SetCurrency(CurrencyID.Coins, reward);
                
            }

            reward = RewardPowerUps * powerUps;
            _sum += reward;
            if (PowerUps != null)
            {
                PowerUps.SetCurrency(CurrencyID.Coins, reward);
            }

            reward = RewardSaves * saves;
            _sum += reward;
            if (Saves != null)
            {
                Saves.SetCurrency(CurrencyID.Coins, reward);
            }

            reward = RewardGoalHits * goalHits;
            _sum += reward;
            if (GoalHits != null)
            {
                GoalHits.SetCurrency(CurrencyID.Coins, reward);
            }

            reward = RewardAbilities * abilities;
            _sum += reward;
            if (Abilities != null)
            {
                Abilities.SetCurrency(CurrencyID.Coins, reward);
            }

            if (CurrencyDisplayMultiplied != null)
            {
                CurrencyDisplayMultiplied.SetCurrency(CurrencyID.Coins, _sum);
            }
        }

        public void OnAnimationFinished()
        {
            var target = UnityEngine.Vector3.zero;
            if (CurrencyDisplayMultiplied != null)
            {
                var rectTransform = CurrencyDisplayMultiplied.GetComponent<UnityEngine.RectTransform>();
                if (rectTransform != null)
                {
                    target = rectTransform.position;
                }
            }
            
            ApplyReward(target);
        }


        /// <summary>
        /// The default position is Vector3.zero, used on the disable path.
        /// </summary>
        private void ApplyReward(UnityEngine.Vector3 pos = new UnityEngine.Vector3())
        {
            if (_rewardApplied == false)
            {
                // With a multiplier of 2 and a sum of 50, 100 coins are added.
                Currency.Instance.AddCoins(GlobalData.ApplicationData.CoinsMultiplier * _sum, pos);
                _rewardApplied = true;
            }
        }
    }
}
