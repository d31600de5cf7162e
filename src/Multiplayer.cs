/*
 * Keeps the game's multiplayer state in static fields that live for the whole app session. Cloud
 * script callbacks turn an opponent-team result into NextOpponent, clear the fetching flag and
 * dispatch a signal. The game then calls UseNextOpponent to make that staged opponent current. The
 * normal-match callback also sets IsTournament to false and reports loading progress to
 * PlayfabManager, while the tournament callback only sets the flag to true. AI difficulty values
 * keep their defaults until OnAISettingsReceived overwrites them.
 */
using Assets.Scripts.Playfab.Data;
using PlayFab.Json;
using UnityEngine;
using PlayFab.ClientModels;
using Assets.Scripts.Playfab;

public static class MultiplayerData
{
    /// <summary>
    /// Because the signal is static, listeners added to it stay attached until they are removed.
    /// </summary>
    private static global::strange.extensions.signal.impl.Signal _onOpponentTeamLoadedSignal = new global::strange.extensions.signal.impl.Signal();
    public static global::strange.extensions.signal.impl.Signal OnOpponentTeamLoadedSignal => _onOpponentTeamLoadedSignal;

    public static string PlayerName = "Unnamed";
    public static string PlayerCountry = "Undefined";
    public static bool IsCurrentlyGettingOpponent = false;
    public static OpponentData CurrentOpponent;
    public static OpponentData NextOpponent;
    public static bool IsTournament = false;

    public static float AIBaseDiff { get { return aiBaseDiff; } }
    public static float AIMinMaxDiff { get { return aiMinMaxDiff; } }
    public static int AICrownThreshold { get { return aiCrownThreshold; } }

    private static float aiBaseDiff = 0.5f;
    private static float aiMinMaxDiff = 0.3f;
    private static int aiCrownThreshold = 500;


    public static void UseNextOpponent()
    {
        // This copies the reference and leaves NextOpponent set, so a second call with no new load
        // gives the same opponent again.
        CurrentOpponent = NextOpponent;
    }

    /// <summary>
    /// Only normal matches advance the loading flow; the tournament path skips bOpponentLoaded and
    /// UpdateLoadingProgress.
    /// </summary>
    public static void OnOpponentTeamReceivedCallback(ExecuteCloudScriptResult result)
    {
        IsTournament = false; // дальше будет true если в OnTournamentOpponentReceivedCallback
        OnOpponentTeamReceived(result);
        PlayfabManager.bOpponentLoaded = true;
        global::Assets.Scripts.Core.Singleton<PlayfabManager>.Instance.UpdateLoadingProgress();
    }


    public static void OnTournamentOpponentReceivedCallback(ExecuteCloudScriptResult result)
    {
        // IsTournament is set before parsing, so listeners of the signal dispatched inside
        // OnOpponentTeamReceived already see the right mode.
        IsTournament = true;
        OnOpponentTeamReceived(result);
    }

    private static void OnOpponentTeamReceived(ExecuteCloudScriptResult result)
    {
        // FunctionResult is an already-parsed object, so it is turned back into JSON text for
        // JsonUtility to map onto OpponentTeamData fields by name.
        string jsonResult = PlayFabSimpleJson.SerializeObject(result.FunctionResult);
        OpponentTeamData o = JsonUtility.FromJson<OpponentTeamData>(jsonResult);
        NextOpponent = new OpponentData
        {
            PlayfabID = o.opponentId,
            Name = o.opponentName,
            Crowns = o.opponentMPPoints,
            Country = o.opponentCountry,
            Cards = o.ToCardSetups()
        };
        // The flag is cleared and the signal sent only after NextOpponent is assigned, so
        // listeners read the new data.
        IsCurrentlyGettingOpponent = false;
        OnOpponentTeamLoadedSignal.Dispatch();
    }

    public static void OnAISettingsReceived(float baseDiff, float minMaxDiff, int crownThreshold)
    {
        // Values are stored as given, with no range check; until this runs the defaults are 0.5,
        // 0.3 and 500.
        aiBaseDiff = baseDiff;
        aiMinMaxDiff = minMaxDiff;
        aiCrownThreshold = crownThreshold;
    }
}
