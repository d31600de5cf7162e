/*
 * Holds a speedup outcome: the sped-up index (default -1) and whether a skip was used.
 */
namespace Assets.Scripts.Windows
{
	public class ChestSlotSpeedupResult
	{
		public bool SkipUsed;
		public int SpedupIndex = -1;

		public ChestSlotSpeedupResult(int spedupIndex, bool skipUsed = false)
		{
			SpedupIndex = spedupIndex;
			SkipUsed = skipUsed;
		}
	}
}
