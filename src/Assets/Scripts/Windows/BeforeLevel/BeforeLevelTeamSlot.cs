/*
 * Holds one card on the screen shown before a level. Player slots load the campaign's chosen card
 * for their class position. Enemy slots load a configured card at a given level, or hide the card
 * when none is set. ParentTo reparents the slot and can glide it to the new parent's origin at
 * unit scale, using unscaled time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Team;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Objects.LeveledCards.Presets;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;


namespace Assets.Scripts.Windows.BeforeLevel
{
    public class BeforeLevelTeamSlot : TeamSlot {
        public enum SlotType
        {
            Player,
            Enemy
        }
        public CardID       EnemyID;
        public int          EnemyLevel;

        public SlotType     Owner;


        public BeforeLevelTeamSlot () : base () {
        }


        public override void InitializeSlot () {
            if(Owner == SlotType.Player) {
                InitializePlayerSlot ();
            } else {
                InitializeEnemySlot ();
            }
        }

        /// <summary>
        /// Attack, Tank, Assassin and Support map to the attacker, defender, midfielder and
        /// goalkeeper IDs; any other position throws.
        /// </summary>
        private void InitializePlayerSlot () {
            switch (Position) {
                case PlayerClassTag.Attack: {
                    SetCard (GlobalData.CampaignGlobalData.AttackerEnumID);
                    break;
                }
                case PlayerClassTag.Tank: {
                    SetCard (GlobalData.CampaignGlobalData.DefenderEnumID);
                    break;
                }
                case PlayerClassTag.Assassin: {
                    SetCard (GlobalData.CampaignGlobalData.MidfielderEnumID);
                    break;
                }
                case PlayerClassTag.Support: {
                    SetCard (GlobalData.CampaignGlobalData.GoalKeeperEnumID);
                    break;
                }
                default: {
                    throw new ArgumentOutOfRangeException ();
                }
            }

            AttachedCard.DeselectCardForGame ();
            AttachedCard.InBeforeLevel = true;
        }

        private void InitializeEnemySlot () {
            if (EnemyID != CardID.Undefined) {
                // The enemy level is applied before SetCard loads the card.
                AttachedCard.SetAsOpponentCard (EnemyLevel);
                SetCard (EnemyID);
                AttachedCard.DeselectCardForGame ();
                AttachedCard.InBeforeLevel = true;
            } else {
                // With no enemy set, only the card object is hidden; the slot itself stays active.
                AttachedCard.gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// animate is also SetParent's worldPositionStays: when true the slot keeps its on-screen
        /// placement, which leaves a local offset for the coroutine to remove.
        /// </summary>
        public void ParentTo ( Transform newParent, bool animate = true ) {
            transform.SetParent (newParent, animate);

            if (animate) {
                // Restarts the animation if called again mid-move, so two coroutines never move
                // the transform at once.
                StopCoroutine ("RepositionCoroutine");
                StartCoroutine ("RepositionCoroutine");
            }
        }

        private IEnumerator RepositionCoroutine () {
            float duration = 0.1f;

            RectTransform t = GetComponent<RectTransform> ();
            // Rates are set so the gap closes in 0.1 s: a local offset of length 50 moves at 500
            // units per second.
            float posPerSec = t.localPosition.magnitude / duration;
            float scalePerSec = Mathf.Abs (t.localScale.magnitude - Vector3.one.magnitude) / duration;

            // Unscaled time keeps the motion going while Time.timeScale is 0.
            for (float timer = 0; timer < duration; timer += Time.unscaledDeltaTime) {
                t.localPosition = Vector3.MoveTowards (t.localPosition, Vector3.zero, posPerSec * Time.unscaledDeltaTime);
                t.localScale = Vector3.MoveTowards (t.localScale, Vector3.one, scalePerSec * Time.unscaledDeltaTime);
                yield return null;
            }

            // Snaps to the exact target, as the last frame step can stop short of it.
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
        }
    }
}
