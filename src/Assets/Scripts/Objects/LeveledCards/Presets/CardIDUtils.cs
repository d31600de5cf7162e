/*
 * Converts between CardID enum values and their names, and names the default and tutorial cards by
 * their enum names.
 */
using System;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
  public class CardIDUtils
  {
    public static string Default = CardID.Punk.ToString();
    public static string DefaultSecond = CardID.Mason.ToString();
    public static string DefaultTutorial = CardID.Ian.ToString();

    public static string ToStringID(CardID cardEnumId)
    {
      return cardEnumId.ToString();
    }

    public static CardID ToEnum(string playerStringID)
    {
      // Enum.Parse is case-sensitive; it throws ArgumentNullException on null and
      // ArgumentException on a name that is not a CardID.
      return (CardID)Enum.Parse(typeof(CardID), playerStringID);
    }
  }
}
