/*
 * Pairs a serialized CardID with a separate string Value. ToString returns Value, and setting
 * PresetID stores the ID and then calls UpdateStringValue.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
  [Serializable]
  public class PlayerPresetID
  {
    [SerializeField]
    private CardID _presetID;
    public string Value;

    public CardID PresetID
    {
      get { return _presetID; }
      set
      {
        _presetID = value;
        UpdateStringValue();
      }
    }

    public bool SetWithValue(string value)
    {
      return true;
    }

    public void UpdateStringValue()
    {
    }

    public override string ToString()
    {
      return Value;
    }
  }
}
