/*
 * Hides an info bubble at start and lets a button toggle it.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic.Buttons
{
	public class InfoButton : MonoBehaviour
	{
		public GameObject InfoBubble;

		void Start()
		{
			InfoBubble.SetActive(false);
		}

		void OnValidate()
		{
			
		}

	    /// <summary>
	    /// Inverts the bubble's own active flag and does nothing while it is unassigned.
	    /// </summary>
	    public void ToggleBubble()
	    {
	        if (InfoBubble != null)
	        {
                InfoBubble.SetActive(!InfoBubble.activeSelf);
            }
	    }
	}
}
