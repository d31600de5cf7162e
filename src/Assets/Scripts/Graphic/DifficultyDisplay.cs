/*
 * Maps a star level or a difficulty value onto the UI: icon sprite, background sprite, visible
 * star count and localized label term. Each of these is applied only when its reference is
 * assigned, so a partly wired display still works.
 */
using Assets.Scripts.Localization;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Graphic.Player;

namespace Assets.Scripts.Graphic
{
	public class DifficultyDisplay : MonoBehaviour
	{
		public enum DifficultyType
		{
			Easy,
			Normal,
			Hard
		}

		public DifficultyLocalization DifficultyLocalization;

		public StarsController StarsController;

		public Image Icon;
		public Image Background;

		[Header("Icons")]
		public Sprite EasyIcon;
		public Sprite NormalIcon;
		public Sprite HardIcon;

		[Header("Background")]
		public Sprite EasyBkg;
		public Sprite NormalBkg;
		public Sprite HardBkg;

		/// <summary>
		/// Only 1, 2 and 3 are handled (1 is Easy, 3 is Hard); any other value, including 0, leaves
		/// the display unchanged.
		/// </summary>
		public void SetDificulty(int starsLevel)
		{
			switch (starsLevel)
			{
				case 1:
					SetDificulty(DifficultyType.Easy);
					break;
				case 2:
					SetDificulty(DifficultyType.Normal);
					break;
				case 3:
					SetDificulty(DifficultyType.Hard);
					break;
			}
		}

		/// <summary>
		/// Every case sets the same four targets, and the star count equals the level the int
		/// overload maps from: Easy shows 1 star, Normal 2 and Hard 3.
		/// </summary>
		public void SetDificulty(DifficultyType difficulty)
		{
			switch (difficulty)
			{
				case DifficultyType.Easy:
					if (null != Icon)
						Icon.sprite = EasyIcon;
					if (null != Background)
						Background.sprite = EasyBkg;
					if (null != StarsController)
						StarsController.SetVisibleStars(1);
					// Copies the term held by the Easy reference onto the Localize target, so the
					// label follows whatever term that reference is set to.
					if (null != DifficultyLocalization)
						DifficultyLocalization.Localize.Term = DifficultyLocalization.Easy.Term;
					break;
				case DifficultyType.Normal:
					if (null != Icon)
						Icon.sprite = NormalIcon;
					if (null != Background)
						Background.sprite = NormalBkg;
					if (null != StarsController)
						StarsController.SetVisibleStars(2);
					if (null != DifficultyLocalization)
						DifficultyLocalization.Localize.Term = DifficultyLocalization.Normal.Term;
					break;
				case DifficultyType.Hard:
					if (null != Icon)
						Icon.sprite = HardIcon;
					if (null != Background)
						Background.sprite = HardBkg;
					if (null != StarsController)
						StarsController.SetVisibleStars(3);
					if (null != DifficultyLocalization)
						DifficultyLocalization.Localize.Term = DifficultyLocalization.Hard.Term;
					break;
				default:
					break;
			}
		}

	}
}
