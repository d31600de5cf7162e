/*
 * Holds app-wide saved settings and counters: launch count, bought offers, audio and notification
 * switches, login type, video-ad progress and the control type. WriteDefaults gives a fresh save
 * its starting values, and only ControlType announces its changes, through
 * SignalOnControlTypeChange.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Data
{
    [Serializable]
    public class ApplicationSO : ASaveObject
    {
        public int AppOpenCount;
        public int SpecialOfferLastShown;
        public List<string> BoughtOffersList;
        public int ChangeNameSkippedTimes;
        public int CoinsMultiplier;
        public bool DailyRewNotifEnabled;
        public bool FreeCardGot;
        public bool FreeRareCardGot;
        public int LastChampionshipPage;
        public bool MusicEnabled;
        public bool SoundEnabled;
        public int MysteryCratesOpened;
        public int MysteryPuzzlesObtained;
        public string PFLoginType;
        public bool PromoCodeInserted;
        public int RareCardVideoProgress;
        public int TournamentBetIndex;
        public int UsedVideoAdCardOffer;

        /// <summary>
        /// Written only through ControlType, apart from WriteDefaults, and ControlType is what
        /// raises the signal.
        /// </summary>
        [SerializeField] private string _controlType;

        private readonly Signal<string> _signalOnControlTypeChange = new Signal<string>();

        public Signal<string> SignalOnControlTypeChange { get { return _signalOnControlTypeChange; } }

        public string ControlType
        {
            get { return _controlType; }
            set
            {
                // The signal is dispatched on every set, even with the same value, and only after
                // the field holds the new value.
                _controlType = value;
                _signalOnControlTypeChange.Dispatch(value);
            }
        }

        /// <summary>
        /// Fixed limits written as get-only properties, so they have no field to save and are the
        /// same for every save.
        /// </summary>
        public int MaxRareCardVideoProgress { get { return 5; } }

        public int MaxUseVideoAdCardOffer { get { return 3; } }

        public override void WriteDefaults()
        {
            AppOpenCount = 0;
            SpecialOfferLastShown = 0;
            BoughtOffersList = new List<string>();
            ChangeNameSkippedTimes = 0;
            // CoinsMultiplier starts at 1 rather than 0, and music, sound and daily reward
            // notifications start on; everything else starts empty, zero or false.
            CoinsMultiplier = 1;
            DailyRewNotifEnabled = true;
            FreeCardGot = false;
            FreeRareCardGot = false;
            LastChampionshipPage = 0;
            MusicEnabled = true;
            SoundEnabled = true;
            MysteryCratesOpened = 0;
            MysteryPuzzlesObtained = 0;
            PFLoginType = string.Empty;
            PromoCodeInserted = false;
            RareCardVideoProgress = 0;
            TournamentBetIndex = 0;
            UsedVideoAdCardOffer = 0;
            _controlType = string.Empty;
        }
    }
}
