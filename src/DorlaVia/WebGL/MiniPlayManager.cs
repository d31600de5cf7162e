/*
 * Holds one shared instance of the web platform bridge, reparented under the game's transform, and
 * exposes signals for purchase results and initialization. When the platform reports ready, it
 * records whether the session is internal and dispatches the current user's guest flag. While
 * syncing is on, achievement progress is cached as an integer per web ID, and any achievement
 * group check clears that cache outside internal sessions.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Unlockables.Achievements;
using Assets.Scripts.Core.Unlockables.Requirements;
using LeChuckAPI.Api;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorlaVia.WebGL
{
    public class MiniPlayManager : MonoBehaviour
    {
        private static MiniPlayManager _instance     = null;
        private        bool            _isInternal   = false;
        [DisableInInspector]
        public LeChuckAPI lechuck;
        private string _currentPurchase;
        private bool _wasMuted;

        public bool SyncAchievements = true;

        private Signal<bool, string, ItemPurchase> _onItemPurchaseResult = new Signal<bool, string, ItemPurchase>();
        public  Signal<bool, string, ItemPurchase> OnItemPurchaseResult { get { return _onItemPurchaseResult; } }

        private Signal<bool> _onInitialized = new Signal<bool>();
        public  Signal<bool> OnInitialized { get { return _onInitialized; } }

        public static MiniPlayManager Instance { get { return _instance; } }
        public bool IsInternal {  get { return _isInternal;  } }

        public WindowID ExternelSiteWarningWindow = WindowID.NotImplemented;

        private void Awake()
        {
            if ( Instance != null )
            {
                // Only this component is destroyed, not its GameObject, and the early return keeps
                // the duplicate from reparenting.
                Destroy( this );
                return;
            }

            _instance = this;
            
            // Dereferences Game.Instance, so the game object must already exist when Awake runs.
            transform.SetParent( Game.Instance.transform );
        }

        public void ShowAd( string tagUrl = "", Action<string, bool> callback = null ) { }

        public void PurchaseItem( string itemId ) { }
        
        /// <summary>
        /// Latest integer progress per achievement WebID, filled by OnAchievementProgress and
        /// emptied by OnAchievementChecked outside internal sessions.
        /// </summary>
        private Dictionary<string, int> _achievements = new Dictionary<string, int>();

        public void SyncAllAchievements() { }

        private void onLeChuckAPIReady( bool simulationMode, Info apiInfo, User currentUser )
        {
            // Set before dispatching so OnInitialized listeners already see the updated
            // IsInternal.
            _isInternal = apiInfo.isInternal;
            
            if ( _onInitialized != null )
            {
                _onInitialized.Dispatch( currentUser.isGuest );
            }
        }

        private void OnAchievementUnlocked( IAchievement achievement ) { }

        private void OnAchievementProgress( IAchievement achievement )
        {
            if ( SyncAchievements )
            {
                // Only the first requirement is read; non-integer requirements come back as -1.
                int value = GetIntValueFromRequirement( achievement.Requirements[0] );

                if ( value == -1 )
                {
                    // value can't be converted to int // do nothing
                    return;
                }

                // Insert or overwrite, so repeated progress keeps only the latest value: 3 then 5
                // leaves 5.
                if ( _achievements.ContainsKey( achievement.WebID ) )
                {
                    _achievements[achievement.WebID] = value;
                }
                else
                {
                    _achievements.Add( achievement.WebID, value );
                }
            }
        }

        private void OnAchievementChecked( AchievementGroup group )
        {
            // Internal sessions keep cached progress across checks.
            if ( ! _isInternal )
            {
                _achievements.Clear();
            }
        }

        private int GetIntValueFromRequirement( ARequirement requirement )
        {
            // Only AIntRequirement instances yield their SourceValue; any other requirement type
            // returns the -1 marker that progress handling skips.
            if ( requirement is AIntRequirement intRequirement )
            {
                return intRequirement.SourceValue;
            }
            else
            {
                return -1;
            }
        }
    }
}
