/*
 * Shows the player's new level, then reveals up to two currency rewards and a new card slot notice
 * one at a time before offering the continue button. PrepareToOpenWindow reads the level from the
 * window context, fetches the rewards and starts DelayedAddreward. That coroutine waits Delay
 * seconds, then grants, sounds and logs each reward that is present, pausing a second after each.
 * Without a ContinueButton, the window closes itself after ten more seconds.
 */
using System;
using System.Collections;
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Data;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Objects.LeveledCards;

/// <inheritdoc />
public class PlayerLevelUpWindowController : DefaultWindowController 
{
    public Button ContinueButton;
    public Text newLevel;
    public CurrencyDisplayWithLabel Reward1;

    public CurrencyDisplayWithLabel Reward2;
    public Text newSlot;
    /// <summary>
    /// Filled in PrepareToOpenWindow; only the first two entries are shown or granted.
    /// </summary>
    public CurrencyAmount[] reward;
    private int _level;

    /// <summary>
    /// Seconds of scaled time before the first reward appears.
    /// </summary>
    public float Delay = 5f;

    void OnEnable()
    {
        if (ContinueButton != null)
        {
            ContinueButton.onClick.AddListener(OncloseClick);
        }
    }
    
    void OnDisable()
    {
        if (ContinueButton != null)
        {
            ContinueButton.onClick.RemoveListener(OncloseClick);
        }
    }

    protected internal override void PrepareToOpenWindow(object content)
    {
        // Convert.ToInt32 accepts a boxed number or a numeric string, and a null context gives
        // level 0.
        _level = Convert.ToInt32(content);
        Singleton<PlayfabManager>.Instance.Player.SubscribeLevel(_level);

        newLevel.text = _level.ToString();
        SoundManager.PlaySFX(SoundModel.Instance.PlayerUpgradeComplete);
        reward = Singleton<PlayfabManager>.Instance.Player.GetLevelReward(_level);

        GlobalAnalytics.LogRankUp(_level);

        StartCoroutine(DelayedAddreward());
    }

    /// <summary>
    /// True only when _level appears in CardSlotLevelUnlock.
    /// </summary>
    private bool GetNewSlotReady()
    {
        int[] unlockLevels = CardUpgradeConstants.CardSlotLevelUnlock;
        
        for (int i = 0; i <unlockLevels.Length; i++)
        {
            if (unlockLevels[i] == _level)
            {
                return true;
            }
        }

        return false;
    }

    IEnumerator DelayedAddreward()
    {
        float delayPerObject = 1f;
        // WaitForSeconds follows timeScale. E.g. with a Delay of 5, two rewards and a new slot,
        // continue appears after 5+1+1+1 = 8 seconds.
        yield return new WaitForSeconds(Delay);
        if (reward.Length > 0)
        {
            Reward1.SetCurrency(reward[0]);
            Reward1.gameObject.SetActive(true);
            Currency.Instance.AddCurrency(reward[0], Reward1.transform.position);
            SoundManager.PlaySFX(SoundModel.Instance.Reward);
            // Diamonds are logged as "gems"; other currencies use their lowercased ID name.
            GlobalAnalytics.LogReward(reward[0].ID == CurrencyID.Diamonds ? "gems" : reward[0].ID.ToString().ToLower(), 
                "levelUp_reward", (int)reward[0].Value, RewardContext.level_up.ToString());
            
            yield return new WaitForSeconds(delayPerObject);
        }

        if (reward.Length > 1)
        {
            Reward2.SetCurrency(reward[1]);
            Reward2.gameObject.SetActive(true);
            Currency.Instance.AddCurrency(reward[1], Reward2.transform.position);
            SoundManager.PlaySFX(SoundModel.Instance.Reward);
            GlobalAnalytics.LogReward(reward[1].ID == CurrencyID.Diamonds ? "gems" : reward[1].ID.ToString().ToLower(), "levelUp_reward", (int)reward[1].Value, RewardContext.level_up.ToString());

            yield return new WaitForSeconds(delayPerObject);
        }

        // A missing newSlot text skips the slot step, even at an unlock level.
        if ((newSlot) && (GetNewSlotReady()))
        {
            newSlot.gameObject.SetActive(true);
            SoundManager.PlaySFX(SoundModel.Instance.Reward);
            yield return new WaitForSeconds(delayPerObject);
        }
        
        if (ContinueButton)
        {
            ContinueButton.gameObject.SetActive(true);
        }
        else
        {
            // Waits 1 × 10 = 10 seconds before closing on its own.
            yield return new WaitForSeconds(delayPerObject * 10);
            CloseWindow();
        }
    }
    private void OncloseClick()
    {
        SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
        CloseWindow();
    }
}
