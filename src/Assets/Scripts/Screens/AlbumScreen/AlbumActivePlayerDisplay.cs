/*
 * Shows the player levels at which active player slots unlock, with the running slot total at each
 * level and the slot count for the player's current level. The level list is built once from
 * CardUpgradeConstants.ActiveCardLevelUnlock, merging slots that unlock at the same level. Rows
 * are filled in order, each adding its count to the total shown by the row before. Enabling also
 * subscribes to the player's level changes so the current count stays in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Objects.LeveledCards;
using Assets.Scripts.Playfab;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Screens.AlbumScreen
{
	public class AlbumActivePlayerDisplay : MonoBehaviour
	{
		
		public AlbumActivePlayerEntryDisplay[] Display;
		public Text ActualActive;

        /// <summary>
        /// Built on first fill and reused for the component's lifetime.
        /// </summary>
        private List<LevelAndActive> _list;
        private LevelAndActive _actualActvie;
		
		private void OnEnable()
		{
			FillDisplay();
            // A listener is added on every enable.
            Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.AddListener(RefreschActualActive);
		}

        private void RefreschActualActive(int level)
        {
            if (ActualActive == null)
            {
                return;
            }

            ActualActive.text = CardUpgradeConstants.ActivePlayersSlots(level).ToString();
        }

		public void FillDisplay()
		{
			if (_list == null)
			{
				_list = GetListLevelAndActive();
			}

			for (int i = 0; i < Display.Length; i++)
			{
				if (i < _list.Count)
				{
					Display[i].gameObject.SetActive(true);
                    if (i > 0)
                    {
					    // Running total: counts 1, 2, 1 are shown as 1, 3, 4. This relies on the
					    // previous row having stored its ActivePlayer first.
					    Display[i].SetLevelAndActive(_list[i].Level, (_list[i].Active + Display[i-1].ActivePlayer));
                    }
                    else
                    {
                        Display[i].SetLevelAndActive(_list[i].Level, (_list[i].Active));
                    }
				}
				else
				{
					Display[i].gameObject.SetActive(false);
				}
			}

            RefreschActualActive(Singleton<PlayfabManager>.Instance.Player.Level);
		}

		/// <summary>
		/// Counts slots per unlock level. For example, {0, 1, 5, 5} gives (1, 2), (5, 2), because
		/// level 0 is raised to 1 and merged with level 1.
		/// </summary>
		private List<LevelAndActive> GetListLevelAndActive()
		{
			List<LevelAndActive> list = new List<LevelAndActive>();

            for (int i = 0; i < CardUpgradeConstants.ActiveCardLevelUnlock.Length; i++)
			{
                int level = CardUpgradeConstants.ActiveCardLevelUnlock[i];

				// Levels below 1 are shown as level 1.
				if (level < 1)
				{
					level = 1;
				}

				if (list.Count < 1)
				{
					LevelAndActive l = new LevelAndActive();
					l.Level = level;
					l.Active = 1;

					list.Add(l);
				}
				else
				{
					int indexOfEqual = list.FindIndex(x => x.Level == level);

					if (indexOfEqual != -1)
					{
						LevelAndActive l = list[indexOfEqual];
						l.Active ++;

						list[indexOfEqual] = l;
					}
					else
					{
						LevelAndActive l = new LevelAndActive();
						l.Level = level;
						l.Active = 1;

						if (list[list.Count - 1].Level < level)
						{
							list.Add(l);	
						}
						else
						{
							// A new level lower than the last entry is placed just before that
							// last entry, not sorted further back.
							list.Insert((list.Count -1), l);
						}
					}
				}
			}

			return list;
		}

		struct LevelAndActive
		{
			public int Level;
			public int Active;

			public LevelAndActive(int level, int active)
			{
				this.Level = level;
				this.Active = active;
			}
		}
	}
}
