/*
 * Shows a chest in one of two layouts, available or not available, by toggling the matching root
 * object and filling its images from a Chest. Setup is the only entry point. It copies the closed
 * icon, background colour and ribbon colour, and in the available layout it also sets the
 * localized name term and its text colour.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Objects.Chests
{
	public class ChestRewardCard : MonoBehaviour
	{
		//available stuff
		[Header("Available")]
		public GameObject AvailableGO;
		public Image AChestImage;
		public Image AChestBkgImage;
		public Image AChestRibbonImage;
		public Localize AvailableLocalize;
		
		//not available
		[Header("NotAvailable")]
		public GameObject NotAvailableGO;
		public Image NAChestImage;
		public Image NAChestBkgImage;
		public Image NAChestRibbonImage;

		/// <summary>
		/// The chest image is needed in both branches, while the background, ribbon and localize
		/// fields may be left unassigned and are then skipped.
		/// </summary>
		public void Setup(bool available, Chest chest)
		{
			if (available)
			{
				AvailableGO.SetActive(true);
				NotAvailableGO.SetActive(false);
				
				AChestImage.sprite = chest.ChestClosedIcon;
				if (AChestBkgImage != null)
				{
					AChestBkgImage.color = chest.BackgroundColor;
				}
				if (AChestRibbonImage != null)
				{
					AChestRibbonImage.color = chest.RibbonColor;
				}
                if (AvailableLocalize != null)
                {
                    AvailableLocalize.Term = chest.NameTerm.Term;
                    chest.NameTerm.UpdateColor(AvailableLocalize.GetComponent<Text>());
                }
            }
			else
			{
				AvailableGO.SetActive(false);
				NotAvailableGO.SetActive(true);

				NAChestImage.sprite = chest.ChestClosedIcon;
				
				if (NAChestBkgImage != null)
				{
					NAChestBkgImage.color = chest.BackgroundColor;
				}
				if (NAChestRibbonImage != null)
				{
					NAChestRibbonImage.color = chest.RibbonColor;
				}
			}
		}
		
	}
}
