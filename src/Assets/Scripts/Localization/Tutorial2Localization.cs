/*
 * Holds term selectors for two tutorial steps and a shoot-the-goal prompt.
 */
using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
	public class Tutorial2Localization : MonoBehaviour 
	{
		public I2TermSelector Step1;
		public I2TermSelector Step2;
		public I2TermSelector ShootTheGoal;
	}
}
