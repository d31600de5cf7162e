/*
 * Drives the game from Update while AI is set. On the multiplayer screen it closes every open
 * window and presses the start button. On the "Level" screen it opens an available reward chest,
 * presses continue after a one-second real-time wait, and switches autoplay on. Switching autoplay
 * on starts a CSV row from the opponent, crowns and GetTeamHealthRatio. The next time the continue
 * button shows, the row gets the time, each side's eliminated count and the result, and is
 * appended to a log file. MatchStart pairs the two steps, so each match is written once.
 */
using System.Collections.Generic;
using System.IO;
using Assets.ExternalAssets.DorlaVia.View.Screen;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Graphic;
using Assets.Scripts.Core.View.Screen;
using Assets.Scripts.Graphic;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;
using UnityEngine.UI;

public class AIUIPlayer : MonoBehaviour
{
    /// <summary>
    /// Master switch: while false, Update returns at once.
    /// </summary>
    public bool AI = false;
    /// <summary>
    /// Checked only on the multiplayer screen, so the match in progress finishes; arriving there
    /// clears both flags instead of starting another match.
    /// </summary>
    public bool stopAfterMatch = false;
    private ScreenManager screen;
    public List<string> Logs;
    public string battleLog;
    private string fileName;

    MatchManager matchManager;
    bool MatchStart = false;
    bool startOverTime = false;
    bool runingClick = false;
    public bool speedUpInLevel = true;

    public float speedUp = 10;
    public bool loging = true;
    public  AIUIPlayer()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (!AI)
            return;
        // The ScreenManager is found once and cached; until one exists, every frame returns early.
        if (!screen)
        {
            screen = (ScreenManager)FindObjectOfType(typeof(ScreenManager));
            if (!screen)
                return;
        }

        if (screen.CurrentScreenID == ScreenIDs.MULTIPLAYER_SCREEN)
        {
            if (stopAfterMatch == true)
            {
                AI = false;
                stopAfterMatch = false;
                return;
            }
            if (Singleton<WindowManager>.Instance.OpenedWindows.Count > 0)
            {
                foreach (var win in Singleton<WindowManager>.Instance.OpenedWindows)
                {
                    win.WindowController.CloseWindow();
                }
            }
            GameObject go = GameObject.Find("ButtonStartMatch");
            Button btn = go != null ? go.GetComponent<Button>() : null;
            if (btn)
            {
                btn.onClick.Invoke();
            }
        }

        if (screen.CurrentScreenID == "Level")
        {
            var go = GameObject.Find("REWARDS");
            if (go && go.activeSelf == true)
            {
                var btnChest = go.GetComponent<CardRewardsDisplay>();
                if (btnChest && btnChest.ChestButton.interactable)
                {
                    btnChest.ChestButton.onClick.Invoke();
                }
            }
            go = GameObject.Find("ButtonContinue");
            if (go && go.activeSelf == true)
            {
                Button button = go.GetComponent<Button>();
                // Runs once per match because it clears MatchStart, even though the continue
                // button stays visible across several frames.
                if (MatchStart) MatchAIEnd();
                // Stops a new coroutine from starting every frame during the one-second wait.
                if (!runingClick)
                    StartCoroutine(ClickButton(button));
            }
            go = GameObject.Find("Autoplay");
            ToggleButton btnAutoPlay = go ? go.GetComponent<ToggleButton>() : null;
            // Each time the toggle is found off, autoplay is turned on and a new row is begun,
            // replacing any unfinished battleLog.
            if (btnAutoPlay && btnAutoPlay.Toggled == false)
            {
                btnAutoPlay.Button.onClick.Invoke();

                if (speedUpInLevel)
                    Time.timeScale = speedUp;
                StartAIMatch();
            }
        }
    }

    void MatchAIEnd()
    {
        MatchStart = false;

        // The appended fields follow StartAIMatch's, e.g. "Rex, 40, …, 90, 1, 3, WON".
        battleLog += ", " + matchManager.CurrentIntTime;
        var state = matchManager.CurrentState;
        int hp = playerDie(matchManager.PlayerLeftController.Players);
        battleLog += ", " + (hp);
        hp = playerDie(matchManager.PlayerRightController.Players);
        battleLog += ", " + (hp);

        // Any other state adds no result field, so that row is one column shorter.
        if(state == MatchManager.MatchState.LeftPlayerWon)
        {
            battleLog += ", WON";
        }
        if (state == MatchManager.MatchState.RightPlayerWon)
        {
            battleLog += ", LOSE";
        }
        if(loging)
        {
            Log(battleLog);
        }
    }
    void StartAIMatch()
    {
        MatchStart = true;
        startOverTime = false;
        battleLog = Singleton<Assets.Scripts.Playfab.PlayfabManager>.Instance.OpponentName;
        battleLog += ", " + Singleton<Assets.Scripts.Playfab.PlayfabManager>.Instance.Crowns;

        GameObject go = GameObject.Find("MatchManager");
        if(go)
        {
            matchManager = go.GetComponent<MatchManager>();
        }else
        {
            Debug.LogError("Not found match manager");
        }
        battleLog += ", " + matchManager.GetTeamHealthRatio;
    }

    int playerDie(List<MatchPlayer> players)
    {
        int result = 0;
        foreach (var item in players)
        {
            // An empty list gives 0.
            if (item.IsEliminated) result++;
        }
        return result;
    }

    void Log(string text)
    {
        if (Logs == null) Logs = new List<string>();

        // The name is fixed at the first logged match, e.g. "Ann" at 9:05 gives "Ann95", so all
        // later rows go to that file.
        if(fileName == null)
        {
            string playerName = Singleton<Assets.Scripts.Playfab.PlayfabManager>.Instance.PlayerName;
            fileName = playerName + System.DateTime.Now.Hour + System.DateTime.Now.Minute;
        }
        // Each row is prefixed with a newline, so the file starts with an empty line.
        Directory.CreateDirectory(StandardPaths.SaveDataDirectory + "/Log");
        File.AppendAllText(StandardPaths.SaveDataDirectory + "/Log/" + fileName + ".csv", "\n" + text);
    
        Logs.Add(battleLog);
    }

    System.Collections.IEnumerator ClickButton(Button btn)
    {
        if (!btn || runingClick) yield break;
        runingClick = true;

        // Real-time waiting ignores timeScale, so the delay stays one second even when speedUp is
        // applied.
        yield return new WaitForSecondsRealtime(1);

        runingClick = false;
        btn.onClick.Invoke();
    }
}
