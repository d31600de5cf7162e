/*
 * Holds two term selectors for stadium tutorial prompts about build mode and upgrading.
 */
using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
	public class StadiumTutorialLocalization : MonoBehaviour 
	{
		public I2TermSelector BuildModeClick;
		public I2TermSelector UpgradeClick;
	}
}
