/*
 * Storage<T> opens a storage the first time its save ID is asked for and keeps it in a static
 * dictionary for the rest of the run, so each property below returns the same storage on every
 * call. An optional callback runs once, on the newly opened data, before anyone else receives it.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Data.Cards;
using UnityEngine;

namespace Assets.Scripts.Data
{
    // The saved state of the game: each data object lives in its own storage, opened on first use.
    public static partial class GlobalData
    {
        private static readonly Dictionary<string, ADataStorage> _storages = new Dictionary<string, ADataStorage>();

        private static JSDataStorage<T> Storage<T>(string uniqueSaveID, string kluc, Action<T> onOpened = null) where T : ASaveObject, new()
        {
            ADataStorage storage;
            // The cast below needs each save ID to be used with one type only; asking for an ID
            // under a second type throws InvalidCastException.
            if (!_storages.TryGetValue(uniqueSaveID, out storage))
            {
                var created = new JSDataStorage<T>(uniqueSaveID, kluc);
                if (onOpened != null)
                {
                    onOpened(created.Data);
                }
                _storages.Add(uniqueSaveID, created);
                storage = created;
            }
            return (JSDataStorage<T>)storage;
        }

        /// <summary>
        /// AppOpenCount goes up once per run, when the application data is first opened, not on
        /// every read.
        /// </summary>
        public static JSDataStorage<ApplicationSO> ApplicationDS { get { return Storage<ApplicationSO>("appdt", "aplikacia", app => app.AppOpenCount++); } }

        public static ApplicationSO ApplicationData { get { return ApplicationDS.Data; } }

        public static JSDataStorage<CampaignGlobalSO> CampaignGlobalDS { get { return Storage<CampaignGlobalSO>("cmpdt", "kampan"); } }

        public static CampaignGlobalSO CampaignGlobalData { get { return CampaignGlobalDS.Data; } }

        public static JSDataStorage<BuildingsSO> BuildingsDS { get { return Storage<BuildingsSO>("bldt", "budovy"); } }

        public static BuildingsSO BuildingsData { get { return BuildingsDS.Data; } }

        public static StatsSO StatsData { get { return Storage<StatsSO>("stdt", "statistiky").Data; } }

        public static JSDataStorage<HintsSO> HintsDS { get { return Storage<HintsSO>("hndt", "napovedy"); } }

        public static HintsSO HintsData { get { return HintsDS.Data; } }

        public static JSDataStorage<CardsSO> LeveledCardsDS { get { return Storage<CardsSO>("crdt", "karty", cards => cards.InitializeAfterLoad()); } }
    }
}
