/*
 * Maps each rarity tag to a lowercase name string, and maps any other value to "undefined".
 */
using Assets.Scripts.Core;


namespace Assets.Scripts.Objects.LeveledCards.Presets
{
  public class PlayerGroupTagUtils
  {
    public static string TagToString(PlayerRarityTag tag)
    {
      switch (tag)
      {
        case PlayerRarityTag.Common:
          return "common";
        case PlayerRarityTag.Rare:
          return "rare";
        case PlayerRarityTag.Epic:
          return "epic";
        case PlayerRarityTag.Legendary:
          return "legendary";
        default:
          return "undefined";
      }
    }
  }
}
