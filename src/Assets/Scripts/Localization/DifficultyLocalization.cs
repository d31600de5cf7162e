 /*
  * Holds term selectors for Easy, Normal and Hard plus a Localize component; it has no methods, so
  * other code must read these fields.
  */
 using UnityEngine;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Localization
{
	public class DifficultyLocalization : MonoBehaviour 
	{
		public I2TermSelector Easy;
		public I2TermSelector Normal;
		public I2TermSelector Hard;
		public I2.Loc.Localize Localize;
	}
}
