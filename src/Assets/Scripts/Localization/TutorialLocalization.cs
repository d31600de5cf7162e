/*
 * Holds term selectors for the four tutorial prompts: left, right, jump and kick.
 */
using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
	public class TutorialLocalization : MonoBehaviour 
	{
		public I2TermSelector GoLeft;
		public I2TermSelector GoRight;
		public I2TermSelector Jump;
		public I2TermSelector Kick;
	}
}
