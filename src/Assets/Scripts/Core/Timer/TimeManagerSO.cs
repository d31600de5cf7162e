/*
 * Stores the saved timer state as two lists of TimerInfoSO records: running timers, kept in
 * ascending ExpireTicks order, and expired timers, kept in the order they were added. Adding or
 * moving a running timer removes it and then reinserts it at its sorted position, so the earliest
 * expiry stays at index 0. Lookups match IDs or references with a linear scan. If WriteDefaults
 * has not created the lists and they are null, the adds are skipped, lookups return null or -1,
 * and the removes return false or null.
 */
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Core.Timer
{
	public class TimeManagerSO : Saving.ASaveObject
	{
		public List<TimerInfoSO> ExpiredTimers;
		public List<TimerInfoSO> RunningTimers;

		public override void WriteDefaults()
		{
			ExpiredTimers = new List<TimerInfoSO>();
			RunningTimers = new List<TimerInfoSO>();
		}

		/// <summary>
		/// If the ID is already running, the same object is reused: its expiry, duration and Param
		/// are overwritten, while IsExpired and IsConsumed keep their values. It is taken out first
		/// so the insert below puts it back in sorted order. Returns null only when RunningTimers
		/// is null.
		/// </summary>
		public TimerInfoSO AddRunningTimer(string id, float dirationInSeconds, long expiresAtTicks, string param)
		{
			if(RunningTimers != null)
			{
				TimerInfoSO timerInfo;

				int timerIndex = GetRunningTimerIndex(id);

				if(timerIndex != -1)
				{
					timerInfo = RunningTimers[timerIndex];
					RunningTimers.RemoveAt(timerIndex);


					timerInfo.ExpireTicks = expiresAtTicks;
					timerInfo.Duration = dirationInSeconds;
					timerInfo.Param = param;
				}
				else
				{
					timerInfo = new TimerInfoSO { ID = id, ExpireTicks = expiresAtTicks, IsExpired = false, Duration = dirationInSeconds, Param = param};
				}

				//insert in proper position 
				for(int i = 0; i < RunningTimers.Count;++i)
				{
					TimerInfoSO test = RunningTimers[i];
					if(CompareTimers(test, timerInfo) == 1)
					{
						RunningTimers.Insert(i, timerInfo);
						return timerInfo;
					}
				}

				RunningTimers.Add(timerInfo);

				return timerInfo;
			}

			return null;
		}


		/// <summary>
		/// List.Sort is not stable, so timers with equal ExpireTicks may swap places, unlike the
		/// ordered inserts.
		/// </summary>
		public void SortRunningTimers()
		{
			if(RunningTimers == null)
			{
				return;
			}

			RunningTimers.Sort(CompareTimers);
		}

		/// <summary>
		/// Finds the timer by reference rather than ID; call it after changing ExpireTicks on an
		/// object already in the list. Objects that are not in the list are ignored.
		/// </summary>
		public void SortTimerOnDurationChange(TimerInfoSO timerInfo)
		{
			int index = GetRunningTimerIndex(timerInfo);

			if(index == -1)
			{
				return;
			}

			RunningTimers.RemoveAt(index);
			InsertRunningTimer(timerInfo);
		}

		/// <summary>
		/// Same ordered insert as in AddRunningTimer; the caller must already have removed the
		/// timer from the list.
		/// </summary>
		private TimerInfoSO InsertRunningTimer(TimerInfoSO timerInfo)
		{
			for(int i = 0; i < RunningTimers.Count;++i)
			{
				TimerInfoSO test = RunningTimers[i];
				if(CompareTimers(test, timerInfo) == 1)
				{
					RunningTimers.Insert(i, timerInfo);
					return timerInfo;
				}
			}

			RunningTimers.Add(timerInfo);

			return timerInfo;
		}

		public void AddExpiredTimer(TimerInfoSO timerInfo)
		{
			if (ExpiredTimers != null) { ExpiredTimers.Add(timerInfo); }
		}


		public TimerInfoSO GetExpiredTimerInfo(string timerID)
		{
			int i = GetExpiredTimerIndex(timerID);

			if (i == -1) { return null; }

			return ExpiredTimers[i];
		}

		public TimerInfoSO GetRunningTimerInfo(string timerID)
		{
			int i = GetRunningTimerIndex(timerID);

			if (i == -1) { return null; }

			return RunningTimers[i];
		}



		/// <summary>
		/// The running list is searched first, so if one ID appears in both lists, the running
		/// entry is returned.
		/// </summary>
		public TimerInfoSO GetTimerInfo(string timerID)
		{
			TimerInfoSO result;

			if (RunningTimers != null)
			{
				result = GetRunningTimerInfo(timerID);
				if (result != null) { return result; }
			}

			if (ExpiredTimers != null)
			{
				result = GetExpiredTimerInfo(timerID);
				return result;
			}

			return null;
		}


		public bool RemoveRunningTimer(TimerInfoSO timerInfo)
		{
			if (RunningTimers != null)
			{
				return RunningTimers.Remove(timerInfo);
			}
			return false;
		}

		public TimerInfoSO RemoveRunningTimer(string timerID)
		{
			int i = GetRunningTimerIndex(timerID);

			if (i == -1) { return null; }

			TimerInfoSO result = RunningTimers[i];

			RunningTimers.RemoveAt(i);

			return result;
		}

		public bool RemoveExpiredTimer(TimerInfoSO timerInfo)
		{
			if (ExpiredTimers != null)
			{
				return ExpiredTimers.Remove(timerInfo);
			}
			return false;
		}

		public TimerInfoSO RemoveExpiredTimer(string timerID)
		{
			int i = GetExpiredTimerIndex(timerID);

			if (i == -1) { return null; }

			TimerInfoSO result = ExpiredTimers[i];

			ExpiredTimers.RemoveAt(i);

			return result;
		}

		/// <summary>
		/// Int64.CompareTo returns -1, 0 or 1, which the inserts depend on when they test for
		/// exactly 1.
		/// </summary>
		public int CompareTimers(TimerInfoSO timer1, TimerInfoSO timer2)
		{
			return timer1.ExpireTicks.CompareTo(timer2.ExpireTicks);
		}

		private int GetExpiredTimerIndex(string timerID)
		{
			if (ExpiredTimers == null) { return -1; }

			for (int i = 0; i < ExpiredTimers.Count; ++i)
			{
				TimerInfoSO checkedTimer = ExpiredTimers[i];
				if (checkedTimer.ID == timerID)
				{
					return i;
				}
			}

			return -1;
		}

		private int GetRunningTimerIndex(string timerID)
		{
			if (RunningTimers == null) { return -1; }

			for (int i = 0; i < RunningTimers.Count; ++i)
			{
				TimerInfoSO checkedTimer = RunningTimers[i];
				if (checkedTimer.ID == timerID)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Uses reference equality, because TimerInfoSO does not override ==.
		/// </summary>
		private int GetRunningTimerIndex(TimerInfoSO timer)
		{
			if (RunningTimers == null) { return -1; }

			for (int i = 0; i < RunningTimers.Count; ++i)
			{
				if (RunningTimers[i] == timer)
				{
					return i;
				}
			}

			return -1;
		}
	}
}
