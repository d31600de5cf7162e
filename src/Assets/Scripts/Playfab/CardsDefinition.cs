/*
 * Turns a deserialized list of CardDef records into CardDefinitions and attaches each one's avatar
 * from the presets. It then installs the result as the presets' complete card set. A card whose ID
 * has no avatar is logged and left out of that set.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Core;

namespace Assets.Scripts.Playfab
{
	using Objects.LeveledCards.Presets;
	using Assets.Scripts.Playfab.Data;

	[System.Serializable]
	public class CardsDefinition
	{
		public List<CardDef> Cards;

		private Dictionary<CardID, PlayerAvatarDefinition> avatars;

		public void SetDef()
		{
            // The avatar lookup must be rebuilt before the loop, because the loop reads it for
            // every card.
            CreateDictAvatars();
			
			List<CardDefinition>  newCards = new List<CardDefinition>();
			
			foreach (CardDef card in Cards)
			{
				CardDefinition definition = card.CreateDefinition();
				
				if(avatars.ContainsKey(definition.CardID))
				{
					definition.AvatarDefinition = avatars[definition.CardID];
					newCards.Add(definition);
				}
				else
				{
					Debug.LogError("Avatar no define for: "+ definition.CardID);
				}
				
			}
			
			// The array replaces the whole card set, so any card skipped above is absent
			// afterwards.
			Singleton<LeveledCardPresets>.Instance.SetNewCardsDefinitions(newCards.ToArray());

			Card.ClearCatchedCard(true);
		}

        private void CreateDictAvatars()
        {
            Avatars avatars = Singleton<LeveledCardPresets>.Instance.AvatarsDefinition;
			this.avatars = new Dictionary<CardID, PlayerAvatarDefinition>();
			
			foreach(AvatarsAndID avatar in avatars.AvatarsForPlayers)
			{
				// When the presets list an ID more than once, the first avatar wins and later ones
				// are ignored.
				if(this.avatars.ContainsKey(avatar.CardId))
				{
					continue;
				}
				this.avatars.Add(avatar.CardId, avatar.AvatarDefinition);
			}
        }
	}
}
