/*
 * Fixed hint thresholds; NumOfAppStartsActive gates the briefcase hint to app open counts below
 * 20.
 */
using UnityEngine;

namespace Assets.Scripts.Graphic.Hints
{
	public class HintConstants : MonoBehaviour
	{

		public const int NumOfAppStartsActive = 20;
		public const int Tutorial2StartLevel = 20;
		public const int HigherDiffShowStartLevel = 11;
		public const int AbilityUseStartLeague = 1;
	}
}
