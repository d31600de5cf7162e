/*
 * Ends a hint on AnimationOut: DestroyParentObject wins and destroys the parent, else
 * DestroyOnAnimOut destroys this object, else it is only deactivated.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic.Hints
{
	public class HintDestroyer : MonoBehaviour
	{
		public bool DestroyOnAnimOut;
		public bool DestroyParentObject;

		public void AnimationOut()
		{
			if (DestroyParentObject)
			{
				Destroy(gameObject.transform.parent.gameObject);
			}
			else
			if (DestroyOnAnimOut)
			{
				Destroy(gameObject);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}
	}
}
