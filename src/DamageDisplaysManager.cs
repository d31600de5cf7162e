/*
 * Pools the damage-number displays under this object: ShowDamage reuses the first idle display or
 * creates a new one from the prefab. Every display created is kept in _allDamageDisplays, and each
 * one's SignalOnActiveChanged keeps _inactiveDamageDisplays in sync, so a display rejoins the pool
 * when it reports itself inactive.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DamageDisplaysManager : MonoBehaviour
{
    public GameObject DamageDisplayPrefab;

    private List<DamageDisplay> _allDamageDisplays = new List<DamageDisplay>();
    /// <summary>
    /// Changed only by OnDisplayActiveChanged; new displays are never added here directly.
    /// </summary>
    private List<DamageDisplay> _inactiveDamageDisplays = new List<DamageDisplay>();
    
    private void OnEnable()
    {
        foreach (var display in _allDamageDisplays)
        {
            display.SignalOnActiveChanged.AddListener(OnDisplayActiveChanged);
        }
    }
    
    private void OnDisable()
    {
        foreach (var display in _allDamageDisplays)
        {
            display.SignalOnActiveChanged.RemoveListener(OnDisplayActiveChanged);
        }
    }
    
    public void ShowDamage(int damage)
    {
        if (_inactiveDamageDisplays.Count > 0)
        {
            // The display is not taken out of the inactive list here; only OnDisplayActiveChanged
            // removes it.
            _inactiveDamageDisplays[0].ShowWithValue(damage);
        }
        else
        {
            InstantiateNewDamageDisplay(damage);
        }
    }

    private void InstantiateNewDamageDisplay(int value)
    {
        if (DamageDisplayPrefab == null)
        {
            // A missing prefab or a missing component throws rather than silently showing nothing.
            throw new Exception("DamageDisplay prefab not assigned!");
        }

        GameObject newDisplayObject = Instantiate(DamageDisplayPrefab, transform, false);
        DamageDisplay newDisplay = newDisplayObject.GetComponent<DamageDisplay>();
        if (newDisplay == null)
        {
            throw new Exception("DamageDisplay prefab does not contain a DamageDisplay component!");
        }
        
        // The display is shown before the listener is attached, so any signal raised during this
        // first show is not heard. That does no harm, because a new display is not in the inactive
        // list yet.
        newDisplay.ShowWithValue(value);
        _allDamageDisplays.Add(newDisplay);
        
        newDisplay.SignalOnActiveChanged.AddListener(OnDisplayActiveChanged);
    }

    private void OnDisplayActiveChanged(DamageDisplay display, bool isActive)
    {
        if (isActive)
        {
            _inactiveDamageDisplays.Remove(display);
        }
        else
        {
            _inactiveDamageDisplays.Add(display);
        }
    }
    
}
