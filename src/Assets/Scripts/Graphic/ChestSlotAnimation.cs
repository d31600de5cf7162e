/*
 * Swaps in a chest sprite and hides this whole object AnimLen seconds later by a delayed Invoke of
 * Deactivate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic
{
	public class ChestSlotAnimation : MonoBehaviour
	{
		public Image ChestIcon;

		public float AnimLen = 2.3f;

		// Use this for initialization
		void Start()
		{
			
		}

		// Update is called once per frame
		void Update()
		{
			
		}

		public void Animate(Sprite chestIcon)
		{
			if (null != ChestIcon && null != chestIcon)
				ChestIcon.sprite = chestIcon;
			// Deactivate is invoked by its string name, so renaming it stops the hide.
			Invoke("Deactivate", AnimLen);
		}

		private void Deactivate()
		{
			this.gameObject.SetActive(false);
		}

	}

}
