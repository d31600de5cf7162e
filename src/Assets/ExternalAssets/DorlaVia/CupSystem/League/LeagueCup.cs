/*
 * Runs one league cup as a singleton, in two stages: a group table, then a knockout bracket held
 * in the spider save. Each part of the cup is saved in its own JSDataStorage: the league
 * selection, the table, the spider and the per-team player names. Initialize builds the group
 * lookup, loads the four storages and wires the table and spider change signals to UpdateState.
 * UpdateState works out the cup state from the saved flags, and ChangeState seeds the bracket when
 * the table stage hands over to the spider stage. CreateCup starts a fresh league. The match,
 * brain, settings and reward queries all branch on the current state and on the table round or
 * spider series.
 */
using System;
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.AI.Soccer;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using static Assets.Scripts.Core.Game;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Chests;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.PowerUp;
using Assets.Scripts.SoccerMatchManager;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public class LeagueCup : Singleton<LeagueCup>
    {
        /// <summary>
        /// Each storage's save ID is this value plus a fixed suffix, so a value of "X" gives
        /// "Xtbdt", "Xspdt", "Xlgdt" and "Xplfl"; cups with different IDs keep separate saves.
        /// </summary>
        public string LeagueUniqueID;
        /// <summary>
        /// List order matters: the group at list index i fills bracket slots 2i and 2i+1 in
        /// OnStateChange.
        /// </summary>
        public CupGroupDefinitions CupGroupDefinitions;

        /// <summary>
        /// One table preset serves all three table rounds (0–2); the four spider presets map to
        /// series 0, 1, 2 and 3 in that order.
        /// </summary>
        [Header("Presets")] public LeagueLevelPreset TableLevelPreset;
        public LeagueLevelPreset SpiderLevelPresetFirst, SpiderLevelPresetSecond, SpiderLevelPresetThird, SpiderLevelPresetFinal;

        [Header("Rewards")]
        public CurrencyAmount TableWinMatchReward;

        /// <summary>
        /// There is no spider tie reward, because GetSpiderReward has no tie case.
        /// </summary>
        public CurrencyAmount TableTieMatchReward, TableDefeatMatchReward, SpiderWinMatchReward, SpiderDefeatMatchReward;


        /// <summary>
        /// GetEndPositionReward picks these by final position: 1, 2, 3, then 4 and above.
        /// </summary>
        [Space(5f)] public CurrencyAmount SpiderFirstPlaceReward, SpiderSecondPlaceReward, SpiderThirdPlaceReward, SpiderLowerPlaceReward;

        [Space(5f)] public Chest VictoryChest;

        [Header("Brains")]
        public BaseSoccerBrain TableBrain;

        /// <summary>
        /// GetCurrentBrain uses TableBrain for every table match and picks a spider brain by
        /// series, in step with the spider presets.
        /// </summary>
        public BaseSoccerBrain SpiderFirstBrain, SpiderSecondBrain, SpiderThirdBrain, SpiderFinalBrain;

        [SerializeField]
        [ExternalAssets.DorlaVia.EditorUtils.EditorAtributes.DisableInInspector]
        [Space(10)]
        private LeagueCupState _state;

        private JSDataStorage<LeagueCupSO> _leagueStorage;
        private JSDataStorage<ExternalAssets.DorlaVia.CupSystem.Table.TableSO> _tableStorage;
        private JSDataStorage<ExternalAssets.DorlaVia.CupSystem.Spider.SpiderSO> _spiderStorage;
        private JSDataStorage<ExternalAssets.DorlaVia.CupSystem.Players.PlayerFillerSO> _playerFillerDS;

        /// <summary>
        /// Dispatched only when the state actually changes, not on every table or spider update.
        /// </summary>
        private readonly strange.extensions.signal.impl.Signal _onChangeSignal = new strange.extensions.signal.impl.Signal();

        /// <summary>
        /// Built in Initialize from CupGroupDefinitions.List and read by GetGroupDefinition.
        /// </summary>
        private Dictionary<CupGroupID, CupGroupDefinition> _cupGroupDictionary;

        public strange.extensions.signal.impl.Signal OnChangeSignal => _onChangeSignal;

        public DorlaVia.CupSystem.Table.TableSO TableSO => _tableStorage.Data;

        public DorlaVia.CupSystem.Spider.SpiderSO SpiderSO => _spiderStorage.Data;

        public LeagueCupSO LeagueSO => _leagueStorage.Data;

        public DorlaVia.CupSystem.Players.PlayerFillerSO PlayerFillerSO => _playerFillerDS.Data;

        public LeagueCupState State => _state;

        public CupGroupID SelectedGroupID => _leagueStorage.Data.SelectedGroupID;

        public Teams.TeamID SelectedTeamID => _leagueStorage.Data.SelectedTeamID;

        /// <summary>
        /// Setting Uninitialized first makes the closing UpdateState compare against Uninitialized.
        /// A stale TableStage to SpiderStage step therefore can't seed a bracket from old data, and
        /// a restarted table stage still dispatches the change signal.
        /// </summary>
        public void CreateCup(CupGroupID[] leagueGroupIds, CupGroupID selectedGroupID, Teams.TeamID selectedTeamID)
        {
            ChangeState(LeagueCupState.Uninitialized);
            _leagueStorage.Data.InitializeCupLeague(leagueGroupIds, selectedGroupID, selectedTeamID);
            _leagueStorage.Save();

            CupGroupDefinition groupDefinition = GetGroupDefinition(selectedGroupID);
            string[] groupIdsString = GetStringIDArrayFromTeamIDArray(groupDefinition.TeamIds);
            // The table holds only the selected group's teams, by string ID, with the player's
            // team passed separately.
            _tableStorage.Data.InitializeTable(groupIdsString, selectedTeamID.ToStringID(), 1, 3);
            _tableStorage.Save();

            // Clears the previous league's bracket; a new bracket is seeded only when the table
            // stage ends.
            _spiderStorage.Data.ClearSpider();
            _spiderStorage.Save();

            // Resets the stored team players to an empty list.
            PlayerFillerSO.WriteDefaults();

            UpdateState();
        }

        /// <summary>
        /// Read from the table save, while UpdateState checks the league save's own Initialized
        /// flag.
        /// </summary>
        public bool Initialized => _tableStorage.Data.Initialized;

        /// <summary>
        /// Returns null for a group not in the definitions, because TryGetValue leaves the out
        /// value at its default.
        /// </summary>
        public CupGroupDefinition GetGroupDefinition(CupGroupID groupID)
        {
            CupGroupDefinition groupDefinition = null;
            _cupGroupDictionary.TryGetValue(groupID, out groupDefinition);
            return groupDefinition;
        }

        /// <summary>
        /// Returns false when no settings exist for the current state, such as Uninitialized,
        /// LeagueEnded or an out-of-range round; otherwise it switches to the level screen.
        /// </summary>
        public bool StartCurrentMatch()
        {
            LeagueLevelSetings levelSetings = GetCurrentMatchSettings();
            if (levelSetings != null)
            {
                StartMatch(levelSetings);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Table rounds 0–2 share TableLevelPreset, and spider series 0–3 each have their own
        /// preset. Any other round, series or state yields null; only an undefined enum value
        /// throws.
        /// </summary>
        public LeagueLevelSetings GetCurrentMatchSettings()
        {
            switch (State)
            {
                case LeagueCupState.Uninitialized:

                    break;
                case LeagueCupState.TableStage:

                    switch (TableSO.CurrentRound)
                    {
                        case 0:
                        case 1:
                        case 2:
                            return GetLeagueLevelSetings(TableLevelPreset, GetCurrentMatch());
                    }

                    break;
                case LeagueCupState.SpiderStage:

                    switch (SpiderSO.CurrentSeries)
                    {
                        case 0:
                            return GetLeagueLevelSetings(SpiderLevelPresetFirst, GetCurrentMatch());

                        case 1:
                            return GetLeagueLevelSetings(SpiderLevelPresetSecond, GetCurrentMatch());

                        case 2:
                            return GetLeagueLevelSetings(SpiderLevelPresetThird, GetCurrentMatch());

                        case 3:
                            return GetLeagueLevelSetings(SpiderLevelPresetFinal, GetCurrentMatch());
                    }

                    break;
                case LeagueCupState.LeagueEnded:

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return null;
        }

        /// <summary>
        /// Copies the preset into new settings. Both cards take the campaign's current card ID. The
        /// player's quality comes from that card and the opponent's from the preset. The opponent
        /// brain comes from the current state, not from the preset passed in.
        /// </summary>
        public LeagueLevelSetings GetLeagueLevelSetings(LeagueLevelPreset levelPreset, BasicMatch matchSetup)
        {
            if (levelPreset == null)
            {
                Debug.LogError("[LeagueCup].GetLeagueLevelSetings() - levelPreset is null!");
                return null;
            }

            LeagueLevelSetings lvlSettings = new LeagueLevelSetings();

            lvlSettings.OpponentScale = levelPreset.OpponentScale;
            lvlSettings.GraphicPreset = levelPreset.GraphicPreset;
            lvlSettings.PowerUpPreset = levelPreset.PowerUpPreset;


            // For example, a preset with OpponentQuality 3 gives the opponent card quality 3
            // whatever the player's card is.
            CardID campaignCard = GlobalData.CampaignGlobalData.CurrentLeveledCardID;
            int opponentQuality = levelPreset.OpponentQuality;
            int playerQuality = CardQualityUtils.GetPlayerQuality(campaignCard);

            lvlSettings.Level = levelPreset.OpponentLevel;

            lvlSettings.GetOpponentCard(0).CardID = GlobalData.CampaignGlobalData.CurrentLeveledCardID;

            lvlSettings.GetPlayerCard(0).CardID = GlobalData.CampaignGlobalData.CurrentLeveledCardID;

            lvlSettings.OpponentMainBrain = GetCurrentBrain();
            lvlSettings.MaxActivePowerUps = levelPreset.MaxPowerUps;

            lvlSettings.OpponentControlType = Assets.Scripts.Screens.LevelScreen.PlayerControlType.AI;
            lvlSettings.PlayerControlType = Assets.Scripts.Screens.LevelScreen.PlayerControlType.Channel1;

            // The chained assignment gives Quality and OriginalQuality the same value on each
            // card.
            lvlSettings.GetPlayerCard(0).OriginalQuality = lvlSettings.GetPlayerCard(0).Quality = playerQuality;
            lvlSettings.GetOpponentCard(0).OriginalQuality = lvlSettings.GetOpponentCard(0).Quality = opponentQuality;


            // Opponent shields are fixed at the preset's BaseShields; player shields come from
            // currency, with the preset value left at 0.
            lvlSettings.OpponentShieldProviderType = ShieldDataProvider.ProviderType.PresetValue;
            lvlSettings.OpponentShieldPresetValue = levelPreset.BaseShields;
            lvlSettings.BaseShields = levelPreset.BaseShields;

            lvlSettings.PlayerShieldProviderType = ShieldDataProvider.ProviderType.Currency;
            lvlSettings.PlayerShieldPresetValue = 0;

            lvlSettings.OpponentAIPreset = levelPreset.AIPreset;

            lvlSettings.MatchSetup = matchSetup;


            lvlSettings.LevelObjects = levelPreset.LevelObjects;

            return lvlSettings;
        }


        /// <summary>
        /// A null preset makes GetLeagueLevelSetings log an error and return null, so this returns
        /// false.
        /// </summary>
        public bool StartMatch(LeagueLevelPreset levelPreset, BasicMatch matchSetup)
        {
            return StartMatch(GetLeagueLevelSetings(levelPreset, matchSetup));
        }

        public bool StartMatch(LeagueLevelSetings lvlSettings)
        {
            if (lvlSettings == null)
            {
                return false;
            }

            // The settings object is handed to the level screen as its argument.
            ScreenMgr.ChangeScreen(ScreenIDs.LEVEL_SCREEN, lvlSettings);
            return true;
        }

        /// <summary>
        /// Returns the player's match from the table or the spider; returns null when neither stage
        /// is running.
        /// </summary>
        public BasicMatch GetCurrentMatch()
        {
            switch (State)
            {
                case LeagueCupState.Uninitialized:

                    break;
                case LeagueCupState.TableStage:

                    return TableSO.GetCurrentMatchForPlayer();
                case LeagueCupState.SpiderStage:

                    return SpiderSO.GetCurrentMatchForPlayer();
                case LeagueCupState.LeagueEnded:

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return null;
        }

        /// <summary>
        /// Mirrors the preset choice in GetCurrentMatchSettings, so a match's brain and preset come
        /// from the same round or series.
        /// </summary>
        public BaseSoccerBrain GetCurrentBrain()
        {
            switch (State)
            {
                case LeagueCupState.Uninitialized:

                    break;
                case LeagueCupState.LeagueEnded:

                    break;

                case LeagueCupState.TableStage:

                    return TableBrain;
                case LeagueCupState.SpiderStage:
                    switch (SpiderSO.CurrentSeries)
                    {
                        case 0:
                            return SpiderFirstBrain;
                        case 1:
                            return SpiderSecondBrain;
                        case 2:
                            return SpiderThirdBrain;
                        case 3:
                            return SpiderFinalBrain;
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return null;
        }

        /// <summary>
        /// Results are recorded only for table rounds 0–2 and spider series 0–3; other cases are
        /// ignored silently. Nothing here calls UpdateState directly, so the state moves only when
        /// the table or spider dispatches its change signal.
        /// </summary>
        public void CompleteCurrentMatch(BasicMatch match)
        {
            switch (State)
            {
                case LeagueCupState.Uninitialized:

                    break;
                case LeagueCupState.TableStage:
                    switch (TableSO.CurrentRound)
                    {
                        case 0:
                        case 1:
                        case 2:
                            // Saving straight after completion keeps the recorded result on disk.
                            TableSO.CompleteCurrentMatch(match, 8);
                            TableSO.Save();
                            return;
                    }

                    break;
                case LeagueCupState.SpiderStage:
                    switch (SpiderSO.CurrentSeries)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            SpiderSO.CompleteCurrentSeriesWithResult(match, 8);
                            SpiderSO.Save();
                            return;
                    }

                    break;
                case LeagueCupState.LeagueEnded:

                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Undefined gives null, and any value not listed throws.
        /// </summary>
        public CurrencyAmount GetTableReward(MatchResult matchResult)
        {
            switch (matchResult)
            {
                case MatchResult.Undefined:
                    return null;
                case MatchResult.Victory:
                    return TableWinMatchReward;

                case MatchResult.Tie:
                    return TableTieMatchReward;

                case MatchResult.Defeat:
                    return TableDefeatMatchReward;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// MatchResult.Tie is not handled, so it falls to the default branch and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public CurrencyAmount GetSpiderReward(MatchResult matchResult)
        {
            switch (matchResult)
            {
                case MatchResult.Undefined:
                    return null;
                case MatchResult.Victory:
                    return SpiderWinMatchReward;

                case MatchResult.Defeat:
                    return SpiderDefeatMatchReward;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Returns null outside the table and spider stages.
        /// </summary>
        public CurrencyAmount GetCurrentMatchReward(MatchResult matchResult)
        {
            if (State == LeagueCupState.TableStage)
            {
                return GetTableReward(matchResult);
            }

            if (State == LeagueCupState.SpiderStage)
            {
                return GetSpiderReward(matchResult);
            }

            return null;
        }

        /// <summary>
        /// For example, position 5 gets SpiderLowerPlaceReward, while 0 or a negative position
        /// falls through and returns null.
        /// </summary>
        public CurrencyAmount GetEndPositionReward(int position)
        {
            switch (position)
            {
                case 1:
                    return SpiderFirstPlaceReward;

                case 2:
                    return SpiderSecondPlaceReward;

                case 3:
                    return SpiderThirdPlaceReward;

                default:
                    if (position >= 4)
                    {
                        return SpiderLowerPlaceReward;
                    }

                    break;
            }

            return null;
        }



        /// <summary>
        /// Each storage is loaded in the same way: if the constructor throws, the error is logged,
        /// that save file is deleted and the storage is created again. A damaged save therefore
        /// loses only its own part of the progress. Only the table and spider data get change
        /// listeners, so changes to league data alone don't update the state.
        /// </summary>
        protected override void Initialize()
        {
            // A GroupID that appears twice in the list makes Add throw.
            _cupGroupDictionary = new Dictionary<CupGroupID, CupGroupDefinition>(CupGroupDefinitions.List.Count);

            for (int i = 0; i < CupGroupDefinitions.List.Count; i++)
            {
                var cupGroupDefinition = CupGroupDefinitions.List[i];
                _cupGroupDictionary.Add(cupGroupDefinition.GroupID, cupGroupDefinition);
            }


            string DSUniqueId = LeagueUniqueID + "tbdt";
            try
            {
                _tableStorage = new JSDataStorage<DorlaVia.CupSystem.Table.TableSO>(DSUniqueId, "tabulka", false);
            }
            catch (Exception e)
            {
                Debug.LogError("[LeagueCup] unable to load _tableStorage, Reseting.");
                ADataStorage.DeleteSaveFile(DSUniqueId);
                _tableStorage = new JSDataStorage<DorlaVia.CupSystem.Table.TableSO>(DSUniqueId, "tabulka", false);
            }

            // Any table change re-derives the state, which is how completing the last table match
            // moves the cup on to the spider stage.
            _tableStorage.Data.OnChangeSignal.AddListener(OnTableChange);


            DSUniqueId = LeagueUniqueID + "spdt";
            try
            {
                _spiderStorage = new JSDataStorage<DorlaVia.CupSystem.Spider.SpiderSO>(DSUniqueId, "pavuk", false);
            }
            catch (Exception e)
            {
                Debug.LogError("[LeagueCup] unable to load _spiderStorage, Reseting.");
                ADataStorage.DeleteSaveFile(DSUniqueId);
                _spiderStorage = new JSDataStorage<DorlaVia.CupSystem.Spider.SpiderSO>(DSUniqueId, "pavuk", false);
            }

            _spiderStorage.Data.OnChangeSignal.AddListener(OnSpiderChange);


            DSUniqueId = LeagueUniqueID + "lgdt";
            try
            {
                _leagueStorage = new JSDataStorage<LeagueCupSO>(DSUniqueId, "liga", false);
            }
            catch (Exception e)
            {
                Debug.LogError("[LeagueCup] unable to load _leagueStorage, Reseting.");
                ADataStorage.DeleteSaveFile(DSUniqueId);
                _leagueStorage = new JSDataStorage<LeagueCupSO>(DSUniqueId, "liga", false);
            }


            DSUniqueId = LeagueUniqueID + "plfl";
            try
            {
                _playerFillerDS = new JSDataStorage<DorlaVia.CupSystem.Players.PlayerFillerSO>(DSUniqueId, "playerFiller", false);
            }
            catch (Exception e)
            {
                Debug.LogError("[LeagueCup] unable to load _leagueStorage, Reseting.");
                ADataStorage.DeleteSaveFile(DSUniqueId);
                _playerFillerDS = new JSDataStorage<DorlaVia.CupSystem.Players.PlayerFillerSO>(DSUniqueId, "playerFiller", false);
            }


            // Derives the starting state from the data just loaded.
            UpdateState();
        }


        private void OnTableChange(DorlaVia.CupSystem.Table.TableSO tableSO)
        {
            UpdateState();
        }

        private void OnSpiderChange(DorlaVia.CupSystem.Spider.SpiderSO spiderSO)
        {
            UpdateState();
        }

        /// <summary>
        /// Checks are ordered by stage. For example, a league that is initialized, with the table
        /// ended and the spider not ended, resolves to SpiderStage; with both ended it resolves to
        /// LeagueEnded.
        /// </summary>
        private void UpdateState()
        {
            if (!_leagueStorage.Data.Initialized)
            {
                ChangeState(LeagueCupState.Uninitialized);
                return;
            }

            if (!_tableStorage.Data.TableEnded)
            {
                ChangeState(LeagueCupState.TableStage);
                return;
            }

            if (!_spiderStorage.Data.SpiderEnded)
            {
                ChangeState(LeagueCupState.SpiderStage);
                return;
            }

            ChangeState(LeagueCupState.LeagueEnded);
        }

        /// <summary>
        /// Setting the same state does nothing. OnStateChange runs before the signal is dispatched,
        /// so listeners see the bracket already seeded.
        /// </summary>
        private void ChangeState(LeagueCupState newState)
        {
            if (newState != _state)
            {
                LeagueCupState oldState = _state;
                _state = newState;
                OnStateChange(oldState, newState);
                OnChangeSignal.Dispatch();
            }
        }

        /// <summary>
        /// Only the TableStage to SpiderStage step does anything. The 16 slots hold two teams from
        /// each of eight groups, at 2i and 2i+1 for list index i. A list with more than eight
        /// groups would put the offset past the array.
        /// </summary>
        private void OnStateChange(LeagueCupState oldState, LeagueCupState newState)
        {
            if (oldState == LeagueCupState.TableStage && newState == LeagueCupState.SpiderStage)
            {
                string[] matches = new string[16];

                for (int i = 0; i < CupGroupDefinitions.List.Count; i++)
                {
                    CupGroupDefinition groupDefinition = CupGroupDefinitions.List[i];
                    if (groupDefinition.GroupID == SelectedGroupID)
                    {
                        // for selected pick teams from table
                        int offset = i * 2;
                        // The selected group sends its real top two, table positions 0 and 1.
                        matches[offset] = TableSO.GetTeamAtTablePosition(0);
                        matches[offset + 1] = TableSO.GetTeamAtTablePosition(1);
                    }
                    else
                    {
                        // for other pick random
                        Teams.TeamID team1, team2;
                        // Every other group sends two teams drawn at random, weighted by skill.
                        PickTwoTeams(groupDefinition.GroupID, out team1, out team2);
                        int offset = i * 2;
                        matches[offset] = team1.ToStringID();
                        matches[offset + 1] = team2.ToStringID();
                    }
                }

                SpiderSO.InitializeSpider("16players", matches, SelectedTeamID.ToStringID());

                // If the player's team has no match in the new bracket, the spider is completed at
                // once. This happens, for example, when the team was not among the two taken from
                // the table.
                if (SpiderSO.GetCurrentSeriesMatchForTeam(SelectedTeamID.ToStringID()) == null)
                {
                    SpiderSO.CompleteSpider(8);
                }
            }
        }

        /// <summary>
        /// Weights are the teams' Skill values. Setting the first pick's weight to 0 keeps the
        /// weighted draw from choosing it again. For example, weights [1, 3] picking index 1 become
        /// [1, 0] for the second draw, which leaves index 0. The group needs at least two teams.
        /// </summary>
        private void PickTwoTeams(CupGroupID groupID, out Teams.TeamID team1, out Teams.TeamID team2)
        {
            CupGroupDefinition groupDefinition = GetGroupDefinition(groupID);
            float[] weights = new float[groupDefinition.TeamIds.Length];
            for (int i = 0; i < weights.Length; i++)
            {
                weights[i] = Teams.TeamPresets.GetTeamDefinition(groupDefinition.TeamIds[i]).Skill;
            }

            int randomWeightedIndex = global::DorlaVia.Utils.MathHelper.RandomWeighted(weights);
            team1 = groupDefinition.TeamIds[randomWeightedIndex];
            weights[randomWeightedIndex] = 0;
            randomWeightedIndex = global::DorlaVia.Utils.MathHelper.RandomWeighted(weights);
            team2 = groupDefinition.TeamIds[randomWeightedIndex];
        }

        /// <summary>
        /// Converts each team ID to its string form and keeps the order, as the table and bracket
        /// expect.
        /// </summary>
        private string[] GetStringIDArrayFromTeamIDArray(Teams.TeamID[] groupIds)
        {
            string[] groupStringIds = new string[groupIds.Length];
            for (int i = 0; i < groupIds.Length; i++)
            {
                groupStringIds[i] = groupIds[i].ToStringID();
            }

            return groupStringIds;
        }
    }
}
