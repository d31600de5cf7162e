/*
 * Serializable set of sprites for one avatar's head, body, hand and abilities, editable in the
 * Unity inspector.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
  [System.Serializable]
  public class PlayerAvatarDefinition
  {
    /// <summary>
    /// Individual avatar sprites
    /// </summary>
    public Sprite HeadSprite;
    public Sprite BodySprite;
    public Sprite HandSprite;
    public Sprite AbilitySprite;
    public Sprite ActiveAbilitySprite;
  }
}
