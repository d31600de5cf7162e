/*
 * Switches a Localize component's term to one of four bonus messages chosen by an enum, using one
 * term selector for each message.
 */
using System;
using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
    public class MatchBonusLocalization : MonoBehaviour
    {
        public enum BonusTerm
        {
            Hit,
            Goal,
            GoodJob,
            Save
        }

        public I2.Loc.Localize Localize;

        public I2TermSelector Hit;
        public I2TermSelector Goal;
        public I2TermSelector GoodJob;
        public I2TermSelector Save;

        /// <summary>
        /// For example LocalizeTo(BonusTerm.Goal) copies Goal.Term into Localize.Term. A null
        /// Localize makes every valid case a no-op, while a value outside the enum throws
        /// ArgumentOutOfRangeException regardless.
        /// </summary>
        public void LocalizeTo(BonusTerm bonusTerm)
        {
            switch (bonusTerm)
            {
                case BonusTerm.Hit:
                    if (Localize != null)
                        Localize.Term = Hit.Term;
                    break;
                case BonusTerm.Goal:
                    if (Localize != null)
                        Localize.Term = Goal.Term;
                    break;
                case BonusTerm.GoodJob:
                    if (Localize != null)
                        Localize.Term = GoodJob.Term;
                    break;
                case BonusTerm.Save:
                    if (Localize != null)
                        Localize.Term = Save.Term;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("bonusTerm");
            }
        }
    }
}
