using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Data.Cards;
using static Assets.Scripts.Data.GlobalData;


namespace Assets.Scripts.Objects.LeveledCards.Presets
{
  ///<summary>
	/// CardQualityUtils handles functions related to card quality
	///</summary>
  public class CardQualityUtils
  {
    ///<summary>
		/// Returns the Quality of Player with matching CardID
		///</summary>
    public static int GetPlayerQuality(CardID cardID)
    {
      Card card = Card.GetCachedCard(cardID);
      
      var playerQuality = card.GetQuality();

      return playerQuality;
    }

    public static bool IsBestQualityOwnedCardSelected()
    {
      var presets = LeveledCardPresets.Instance;
      var bestCardId = presets.GetBestQualityOwnedCardID();
      
      var selectedCardId = CampaignGlobalData.CurrentLeveledCardID;

      if (bestCardId == selectedCardId)
        return true;
      
      var bestCard = Card.GetCachedCard(bestCardId);
      var selectedCard = Card.GetCachedCard(selectedCardId);
      
      if (bestCard.GetQuality() == selectedCard.GetQuality())
        return true;
      
      return false;
    }
    
		///<summary>
		/// Returns the number of player MaxShields with matching CardID
		///</summary>
    public static int GetPlayerMaxShields(CardID cardID)
    {
      int playerMaxShields = 1 + GetPlayerQuality(cardID) / 100;
      return playerMaxShields;
    }

    ///<summary>
		/// Compares the qualities of the two players and converts the difference into perceived heights, for a demo animation.
		/// The minHeight and maxHeight help to put the heights into the desired range. 
		///</summary>
    public static Vector2 QualityToBrankaHeights(int force1, int force2, int forceClippingLimit, float minHeight, float maxHeight)
    {
      var heights = new Vector2();
      int clippingLimit = forceClippingLimit;
    
      int forceDifference = force1 - force2;

      int signOfDifference; 
      if (forceDifference > 0)
        signOfDifference = 1;            
      else
        signOfDifference = -1;           
	
      int absForceDifference = Mathf.Abs(forceDifference);
      if (absForceDifference > clippingLimit)
        absForceDifference = clippingLimit;
		
			
      float valueToPercent = (float)absForceDifference/ (float)clippingLimit;
		
      float heightDifference = maxHeight - minHeight;
	
      float heightHalf = heightDifference/2;
	
      float neutralHeight = minHeight + heightHalf;
	
      heights.x = neutralHeight - (heightHalf * valueToPercent)*signOfDifference;
      heights.y = neutralHeight + (heightHalf * valueToPercent)*signOfDifference;

      return heights;
                
    }

  } //Class ends 
} //Namespace ends
