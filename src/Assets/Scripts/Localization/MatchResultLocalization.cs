/*
 * Holds term selectors for victory, defeat and draw results plus a Localize component; it has no
 * methods, so other code must read these fields.
 */
using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
	public class MatchResultLocalization : MonoBehaviour 
	{
		public I2TermSelector VictoryTerm;
		public I2TermSelector DefeatTerm;
		public I2TermSelector DrawTerm;
		public I2.Loc.Localize Localize;
	}
}
