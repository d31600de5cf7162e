/*
 * A designer-made asset describing one card: its ID, name term, avatar and tags, combat stats, and
 * the trigger, target, action and level scaling of its special ability. GetLocalizedName is its
 * only behavior and returns the I2 Localization translation of NameTerm's term.
 */
using Assets.Scripts.Objects.Ability;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Objects.SpecialAbility;
using Assets.Scripts.Utils.I2Utils;

using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards
{
	[CreateAssetMenu(fileName = "CardDefinition", menuName = "DorlaVia/Presets/Card Definition")]
	public class CardDefinition : ScriptableObject
	{
		public CardID CardID;

        public I2TermSelector NameTerm;

		public PlayerAvatarDefinition AvatarDefinition;
		public PlayerOriginTag OriginTag;
		public PlayerRarityTag RarityTag;
		public PlayerClassTag ClassTag;
		
        /// <summary>
        /// The inspector limits Armor to the range 0 to 0.499, keeping it below one half; values
        /// set from code are not clamped.
        /// </summary>
        [Range(0f,0.499f)]
		public float Armor;

		[Space(10)]
		public Sprite SpecialAbilityImage;
		public SpecialAbilityTrigger SpecialAbilityTrigger;
		public SpecialAbilityTarget SpecialAbilityTarget;
		public SpecialAbilityAction SpecialAbilityAction;
        public bool bSpecialAbilityWorksOffBench;

        [Space(10)]
		public float SpecialAbilityParamBase;
        public float SpecialAbilityLimit;
		public SpecialAbilityLevelingType SpecialAbilityLevelingType;
		public float SpecialAbilityLevelIncrement;

		public int AvailableFromArena = 1; //1 is Toad arena

		public float Damage = 5;
		public float Health = 100;

		public float SizeMultiplier = 1;

		public AbilityType DefaultAbility = AbilityType.Boxer;
		public int SpecialAbilityFromLevel = 1;

        public string GetLocalizedName()
        {
            // The translation is looked up on each call, so the result follows the current
            // language.
            return I2.Loc.LocalizationManager.GetTranslation(NameTerm.Term);
        }
    }
}
