/*
 * Bundles the chest, slot identity, timer ID and speedup options that a chest slot speedup needs,
 * as one serializable object.
 */
using Assets.Scripts.Objects.Chests;

namespace Assets.Scripts.Windows
{
	[System.Serializable]
	public class ChestSlotSpeedupSetup
	{
		public Chest Chest;
		public int SlotIndex;
		public string SlotUniqueID;
		public string TimerID;
		public bool VideoEnabled = true;
		public int SkipTime = 10800; // 3 hours
		public bool bOpenedFromShop;


		/// <summary>
		/// SkipTime and bOpenedFromShop are not set here, so they keep their field defaults.
		/// </summary>
		public ChestSlotSpeedupSetup(Chest chest, int slotIndex, string slotUniqueID, string timerID, bool videoEnabled)
		{
			Chest = chest;
			SlotIndex = slotIndex;
			SlotUniqueID = slotUniqueID;
			TimerID = timerID;
			VideoEnabled = videoEnabled;
		}

		public static ChestSlotSpeedupSetup GetNew(Chest chest, int slotIndex, string slotUniqueID, string timerID, bool videoEnabled)
		{
			return new ChestSlotSpeedupSetup(chest, slotIndex, slotUniqueID, timerID, videoEnabled);
		}
	}
}
