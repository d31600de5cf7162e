/*
 * Save data for four chest slots, each a Truhla holding a primary and a secondary chest ID. The
 * IDs persist as strings in the serialized ID and ID2 fields, while the enum values sit in
 * non-serialized fields. OnInitialized must therefore call Initialize on each slot to rebuild them
 * after loading. The slot queries scan Truhla1 to Truhla4 in order and treat ChestID.Undefined as
 * empty; they return a slot as a 1-based index, as a ChestSlotID or as the Truhla itself. A
 * property setter or Set updates the string copy and dispatches OnChangedSignal, while Initialize
 * changes the enums silently.
 */
using System;
using Assets.Scripts.Core.Saving;
using Assets.Scripts.Playfab.Data;

using DorlaVia;


using UnityEngine;

namespace Assets.Scripts.Objects.Chests
{
	[Serializable]
	public class TruhlaSO : ASaveObject
	{
        public Truhla Truhla1;
		public Truhla Truhla2;
		public Truhla Truhla3;
		public Truhla Truhla4;
		
		/// <summary>
		/// Each slot starts empty with both IDs Undefined. The object initializers go through the
		/// property setters, so the string fields ID and ID2 are filled too.
		/// </summary>
		public override void WriteDefaults()
        {
            Truhla1 = new Truhla { ChestID = ChestID.Undefined, ChestSecondaryID = ChestSecondaryID.Undefined};
			Truhla2 = new Truhla { ChestID = ChestID.Undefined, ChestSecondaryID = ChestSecondaryID.Undefined};
			Truhla3 = new Truhla { ChestID = ChestID.Undefined, ChestSecondaryID = ChestSecondaryID.Undefined};
            Truhla4 = new Truhla { ChestID = ChestID.Undefined, ChestSecondaryID = ChestSecondaryID.Undefined};
        }
        
        /// <summary>
        /// All four slots are dereferenced here, so each must already be non-null from
        /// WriteDefaults or from loading.
        /// </summary>
        protected internal override void OnInitialized()
        {
            base.OnInitialized();
            
            Truhla1.Initialize();
            Truhla2.Initialize();
            Truhla3.Initialize();
            Truhla4.Initialize();
        }

        /// <summary>
        /// Get index of first free Chest
        /// </summary>
        public int GetIndexOfFreeSlot()
        {
	        // Indices are 1-based to match GetTruhla and ClearTruhlu, and -1 means all four slots
	        // hold a chest. Example: with slot 1 filled and slot 2 empty it returns 2.
	        if (Truhla1.ChestID == ChestID.Undefined)
	        {
		        return 1;
	        }
	        
	        if (Truhla2.ChestID == ChestID.Undefined)
	        {
		        return 2;
	        }
	        
	        if (Truhla3.ChestID == ChestID.Undefined)
	        {
		        return 3;
	        }
	        
	        if (Truhla4.ChestID == ChestID.Undefined)
	        {
		        return 4;
	        }

	        return -1;
        }
        
        /// <summary>
        /// Get index of first occupied Chest
        /// </summary>
        public int GetIndexOfFirstOccupiedSlot()
        {
	        // Same scan as GetIndexOfFreeSlot with the test inverted; -1 means every slot is
	        // empty.
	        if (Truhla1.ChestID != ChestID.Undefined)
	        {
		        return 1;
	        }
	        
	        if (Truhla2.ChestID != ChestID.Undefined)
	        {
		        return 2;
	        }
	        
	        if (Truhla3.ChestID != ChestID.Undefined)
	        {
		        return 3;
	        }
	        
	        if (Truhla4.ChestID != ChestID.Undefined)
	        {
		        return 4;
	        }

	        return -1;
        }

        /// <summary>
        /// Get definition from slot (index pathern)
        /// </summary>
        public Truhla GetTruhla(int index)
        {
	        // Any index outside 1 to 4, including the -1 returned by the index queries, yields
	        // null.
	        switch (index)
	        {
		        case 1:
			        return Truhla1;
		        case 2:
			        return Truhla2;
		        case 3:
			        return Truhla3;
		        case 4:
			        return Truhla4;
		        default:
			        return null;
	        }
        }
        
        /// <summary>
        /// Clear slot value of Truhla
        /// </summary>
        public void ClearTruhlu(int index)
        {
	        // An index outside 1 to 4 changes nothing. Clearing resets both IDs and dispatches
	        // that slot's change signal once.
	        switch (index)
	        {
		        case 1:
			        Truhla1.Set(ChestID.Undefined, ChestSecondaryID.Undefined);
			        break;
		        case 2:
			        Truhla2.Set(ChestID.Undefined, ChestSecondaryID.Undefined);
			        break;
		        case 3:
			        Truhla3.Set(ChestID.Undefined, ChestSecondaryID.Undefined);
			        break;
		        case 4:
			        Truhla4.Set(ChestID.Undefined, ChestSecondaryID.Undefined);
			        break;
	        }
        }

        
        /// <summary>
        /// Get first free Truhla
        /// </summary>
        public Truhla GetFreeSlot()
        {
	        // Same scan as GetIndexOfFreeSlot, returning the slot itself or null when all four are
	        // occupied.
	        if (Truhla1.ChestID == ChestID.Undefined)
	        {
		        return Truhla1;
	        }
	        
	        if (Truhla2.ChestID == ChestID.Undefined)
	        {
		        return Truhla2;
	        }
	        
	        if (Truhla3.ChestID == ChestID.Undefined)
	        {
		        return Truhla3;
	        }
	        
	        if (Truhla4.ChestID == ChestID.Undefined)
	        {
		        return Truhla4;
	        }

	        return null;
        }

        /// <summary>
        /// Slot-ID form of the free-slot scan. ChestSlotID.Undefined means no free slot, and
        /// GetTruhlaBySlotID maps it back to null.
        /// </summary>
        public ChestSlotID GetFreeChestSlot()
        {
	        if (Truhla1.ChestID == ChestID.Undefined)
	        {
		        return ChestSlotID.Slot1;
	        }
	        
	        if (Truhla2.ChestID == ChestID.Undefined)
	        {
		        return ChestSlotID.Slot2;
	        }
	        
	        if (Truhla3.ChestID == ChestID.Undefined)
	        {
		        return ChestSlotID.Slot3;
	        }
	        
	        if (Truhla4.ChestID == ChestID.Undefined)
	        {
		        return ChestSlotID.Slot4;
	        }

	        return ChestSlotID.Undefined;
        }

        public Truhla GetTruhlaBySlotID(ChestSlotID slotID)
        {
	        if (slotID == ChestSlotID.Slot1)
	        {
		        return Truhla1;
	        }
	        
	        if (slotID == ChestSlotID.Slot2)
	        {
		        return Truhla2;
	        }
	        
	        if (slotID == ChestSlotID.Slot3)
	        {
		        return Truhla3;
	        }
	        
	        if (slotID == ChestSlotID.Slot4)
	        {
		        return Truhla4;
	        }

	        return null;
        }
        
        /// <summary>
        /// Get current amount of free Truhla
        /// </summary>
        public int GetFreeSlotsAmount()
        {
	        // Counts empty slots regardless of their order; with slots 1 and 3 filled it returns
	        // 2.
	        int i = 0;
	        
	        if (Truhla1.ChestID == ChestID.Undefined)
	        {
		        i++;
	        }
	        
	        if (Truhla2.ChestID == ChestID.Undefined)
	        {
		        i++;
	        }
	        
	        if (Truhla3.ChestID == ChestID.Undefined)
	        {
		        i++;
	        }
	        
	        if (Truhla4.ChestID == ChestID.Undefined)
	        {
		        i++;
	        }

	        return i;
        }
	}

	/// <summary>
	/// Represents 1 Truhla
	/// </summary>
	[Serializable]
	public class Truhla
	{
        /// <summary>
        /// ID and ID2 are the persisted fields. They hold the string forms of the two enums and are
        /// read back by Initialize.
        /// </summary>
        [SerializeField]
        private string ID;

        [SerializeField]
        private string ID2;

        [NonSerialized]
        public bool NewFlag;

        [NonSerialized]
		private ChestID _chestID;
        [NonSerialized]
        private ChestSecondaryID _chestSecondaryID;
        
        /// <summary>
        /// Listeners reach this through OnChangedSignal and receive the changed Truhla on each
        /// setter or Set call.
        /// </summary>
        private strange.extensions.signal.impl.Signal<Truhla> _onChangedSignal = new strange.extensions.signal.impl.Signal<Truhla>();
        
        public ChestID ChestID
        {
            get
            {
                return _chestID;
            }
            // Assigning ChestID and ChestSecondaryID separately dispatches twice, while Set with
            // both arguments updates both and dispatches once.
            set
            {
                _chestID = value;
                ID = ChestIDUtils.ChestIDToString(value);
                _onChangedSignal.Dispatch(this);
            }
        }

        public ChestSecondaryID ChestSecondaryID
        {
            get
            {
                return _chestSecondaryID;
            }
            set
            {
                _chestSecondaryID = value;
                ID2 = ChestIDUtils.ChestSecondaryIDToString(value);
                _onChangedSignal.Dispatch(this);
            }
        }

        /// <summary>
        /// Easy way to set Truhla to value
        /// </summary>
        public void Set(ChestID chestID)
        {
	        // Only the primary ID changes; the secondary ID and ID2 stay as they were.
	        _chestID = chestID;
	        ID = ChestIDUtils.ChestIDToString(chestID);
	        _onChangedSignal.Dispatch(this);
        }

        public void Set(ChestID chestID, ChestSecondaryID chestSecondaryID)
        {
            _chestID = chestID;
            ID = ChestIDUtils.ChestIDToString(chestID);
            _chestSecondaryID = chestSecondaryID;
            ID2 = ChestIDUtils.ChestSecondaryIDToString(chestSecondaryID);
            _onChangedSignal.Dispatch(this);
        }

        /// <summary>
        /// Sets ChestID from string
        /// </summary>
        public void Initialize()
        {
	        // The enums are rebuilt from the saved strings without dispatching, so listeners are
	        // not told about loaded values.
	        _chestID = ChestIDUtils.ChestStringToID(ID);
            _chestSecondaryID = ChestIDUtils.ChestSecondaryStringToID(ID2);
        }

        public strange.extensions.signal.impl.Signal<Truhla> OnChangedSignal => _onChangedSignal;
	}
}
