/*
 * Runs one shared countdown of HourDuration hours and derives a daily reward timer for each
 * building from it, stored as an offset subtracted from the shared remaining time. Start loads the
 * saved offsets from GlobalData.BuildingsData and then starts the countdown, and SaveTimes writes
 * the offsets back. On each tick, DoTimeUpdate marks a building expired when its derived time runs
 * out, or ready to claim once one reward item's share of the period has passed, and dispatches the
 * matching signals. Resetting one building shifts the other offsets by the elapsed part of the
 * shared countdown. Signals are created lazily and dispatched only after something has read their
 * property.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Core.Timer;
using Assets.Scripts.Data;
using Assets.Scripts.Objects.Buldings;
using Assets.Scripts.Screens.StadiumScreen;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Timers
{
	public class BuildingTimer
	{
		public BuildingID Building;
		/// <summary>
		/// Seconds subtracted from the shared countdown's remaining time to give this building's
		/// remaining time; a stored value of 0 is read back as no saved timer.
		/// </summary>
		public double Completed;
		/// <summary>
		/// Set once the derived time reaches zero; DoTimeUpdate then skips this entry until
		/// ResetTimerForbuilding clears it.
		/// </summary>
		public bool Expired;
		/// <summary>
		/// Set when at least one item can be claimed; only ResetTimerForbuilding clears it.
		/// </summary>
		public bool ReadyClaim;
	}

	public class StadiumDailyRewardTimer : TimerController
	{
		public int HourDuration = 24;
		/// <summary>
		/// Created in Start; calls made before Start would find it null.
		/// </summary>
		private List<BuildingTimer> timers;

		private Signal _onTimerExpiredSignal;

		public Signal OnTimerExpiredSignal
		{
			get
			{
				if (_onTimerExpiredSignal == null)
				{
					_onTimerExpiredSignal = new Signal();
				}

				return _onTimerExpiredSignal;
			}
		}

		private Signal<BuildingID> _onBuidldingTimeExpired;

		public Signal<BuildingID> OnBuidldingTimeExpired
		{
			get
			{
				if (_onBuidldingTimeExpired == null)
				{
					_onBuidldingTimeExpired = new Signal<BuildingID>();
				}

				return _onBuidldingTimeExpired;
			}
		}

		private Signal<BuildingID> _onBuidldingClaimReady;

		public Signal<BuildingID> OnBuidldingClaimReady
		{
			get
			{
				if (_onBuidldingClaimReady == null)
				{
					_onBuidldingClaimReady = new Signal<BuildingID>();
				}

				return _onBuidldingClaimReady;
			}
		}


		private Signal<BuildingID> _onBuidldingReset;

		public Signal<BuildingID> OnBuidldingReset
		{
			get
			{
				if (_onBuidldingReset == null)
				{
					_onBuidldingReset = new Signal<BuildingID>();
				}

				return _onBuidldingReset;
			}
		}


		protected override void Start()
		{
			timers = new List<BuildingTimer>();
			LoadTimes();
			RunTimer();
		}


		/// <summary>
		/// Returns the building's derived remaining seconds. A building with no entry gets one
		/// through ResetTimerForbuilding, which also rebases the other entries, and the method then
		/// returns -1.
		/// </summary>
		public double GetRemainingTimeForBuildings(BuildingID buildingID)
		{
			var find = timers.FindIndex(x => x.Building == buildingID);
			if (find != -1)
			{
				return GetRemainingTimeInSeconds() - timers[find].Completed;
			}

			ResetTimerForbuilding(buildingID);
			return -1;
		}

		/// <summary>
		/// Adding start minus remaining to each other offset keeps their derived time unchanged if
		/// the shared countdown returns to full length. With 86400 s total and 50000 s remaining,
		/// an offset of 10000 (40000 s left) becomes 46400, and 86400 - 46400 is still 40000.
		/// </summary>
		public void ResetTimerForbuilding(BuildingID buildingID, double startTime = 0)
		{
			var find = timers.FindIndex(x => x.Building == buildingID);
			if (find == -1)
			{
				// A missing building gets an entry first so the loop below resets it.
				BuildingTimer newTimer = new BuildingTimer();
				newTimer.Building = buildingID;
				newTimer.Completed = 0;

				timers.Add(newTimer);
			}

			for (int i = 0; i < timers.Count; i++)
			{
				if (timers[i].Building == buildingID)
				{
					timers[i].Expired = false;
					timers[i].ReadyClaim = false;
					timers[i].Completed = startTime;

					// Dispatches only if the signal was already created through its property.
					if (_onBuidldingReset != null)
					{
						OnBuidldingReset.Dispatch(buildingID);
					}
				}
				else
				{
					timers[i].Completed += GetStartTimeInSeconds() - GetRemainingTimeInSeconds();
				}
			}

			RemoveExpiredTimer();
			RunTimer();
		}


		/// <summary>
		/// Copies each entry's offset into its building's field and then saves. Buildings without
		/// an entry keep their previously stored value.
		/// </summary>
		public void SaveTimes()
		{
			foreach (var building in timers)
			{
				switch (building.Building)
				{
					case BuildingID.Academy:
						GlobalData.BuildingsData.AcademyTimer = building.Completed;
						break;
					case BuildingID.Brickyard:
						GlobalData.BuildingsData.BrickyardTimer = building.Completed;
						break;
					case BuildingID.Cinema:
						GlobalData.BuildingsData.CinemaTimer = building.Completed;
						break;
					case BuildingID.Factory:
						GlobalData.BuildingsData.FactoryTimer = building.Completed;
						break;
					case BuildingID.Hospital:
						GlobalData.BuildingsData.HospitalTimer = building.Completed;
						break;
					case BuildingID.Hotel:
						GlobalData.BuildingsData.HotelTimer = building.Completed;
						break;
					case BuildingID.Marketplace:
						GlobalData.BuildingsData.MarketplaceTimer = building.Completed;
						break;
					case BuildingID.Stadium:
						GlobalData.BuildingsData.StadiumTimer = building.Completed;
						break;
				}
			}

			GlobalData.BuildingsData.Save();
		}

		/// <summary>
		/// Adds an entry for each building with a non-zero stored offset. It then flags entries
		/// whose time already ran out as expired and ready to claim, without dispatching any
		/// signal.
		/// </summary>
		private void LoadTimes()
		{
			if (GlobalData.BuildingsData.AcademyTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.AcademyTimer, BuildingID.Academy);
			}

			if (GlobalData.BuildingsData.BrickyardTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.BrickyardTimer, BuildingID.Brickyard);
			}

			if (GlobalData.BuildingsData.CinemaTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.CinemaTimer, BuildingID.Cinema);
			}

			if (GlobalData.BuildingsData.FactoryTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.FactoryTimer, BuildingID.Factory);
			}

			if (GlobalData.BuildingsData.HospitalTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.HospitalTimer, BuildingID.Hospital);
			}

			if (GlobalData.BuildingsData.HotelTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.HotelTimer, BuildingID.Hotel);
			}

			if (GlobalData.BuildingsData.MarketplaceTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.MarketplaceTimer, BuildingID.Marketplace);
			}

			if (GlobalData.BuildingsData.StadiumTimer != 0)
			{
				AddTimer(GlobalData.BuildingsData.StadiumTimer, BuildingID.Stadium);
			}


			//Calculate if someBuilding are readyClaim
			foreach (var building in timers)
			{
				if (GetRemainingTimeInSeconds() - building.Completed <= 0)
				{
					building.Expired = true;
					building.ReadyClaim = true;
				}
			}
		}


		public bool IsSomeBuildingReadyToClaim()
		{
			foreach (var building in timers)
			{
				if (building.ReadyClaim)
				{
					return true;
				}
			}

			return false;
		}

		public List<BuildingID> GetBuildingReadyToClaim()
		{
			List<BuildingID> l = new List<BuildingID>();
			foreach (var building in timers)
			{
				if (building.ReadyClaim)
				{
					l.Add(building.Building);
				}
			}

			return l;
		}


		private void AddTimer(double completed, BuildingID id)
		{
			BuildingTimer timer = new BuildingTimer();
			timer.Completed = completed;
			timer.Building = id;

			timers.Add(timer);
		}

		/// <summary>
		/// Starts a full-length countdown only when none is running, so calling this during a
		/// countdown leaves that countdown as it is.
		/// </summary>
		public void RunTimer()
		{
			SetTimerID(TimerID);
			if (State == TimerState.NotRunning)
			{
				StartTimer(durationInSeconds: GetStartTimeInSeconds());
			}
		}

		/// <summary>
		/// HourDuration in seconds, so 24 gives 86400; the int product is returned as a float.
		/// </summary>
		public float GetStartTimeInSeconds()
		{
			return HourDuration * 60 * 60; //Sec
		}

		public float GetTotalTimeInSeconds()

		{
			return CurrentTimerInfo.Duration;
		}

		protected override void DoTimeUpdate()
		{
			base.DoTimeUpdate();

			// While neither per-building signal has been created, no entry's flags change on this
			// tick.
			if (_onBuidldingTimeExpired == null && _onBuidldingClaimReady == null)
			{
				return;
			}

			for (int i = 0; i < timers.Count; i++)
			{
				if (timers[i].Expired)
				{
					continue;
				}

				double remainingTime = GetRemainingTimeInSeconds() - timers[i].Completed;
				if (remainingTime <= 0)
				{
					timers[i].Expired = true;

					if (_onBuidldingTimeExpired != null)
					{
						OnBuidldingTimeExpired.Dispatch(timers[i].Building);
					}

					// Skips the claim-ready dispatch if the one-item check below already raised
					// it.
					if (!timers[i].ReadyClaim)
					{
						timers[i].ReadyClaim = true;

						if (_onBuidldingClaimReady != null)
						{
							OnBuidldingClaimReady.Dispatch(timers[i].Building);
						}
					}

					continue;
				}

				//Check fotr one item
				if (!timers[i].ReadyClaim)
				{
					double oneItem = TimeForOneItem(timers[i].Building);
					if (GetStartTimeInSeconds() - remainingTime >= oneItem)
					{
						timers[i].ReadyClaim = true;
						if (_onBuidldingClaimReady != null)
						{
							OnBuidldingClaimReady.Dispatch(timers[i].Building);
						}
					}
				}
			}
		}

		/// <summary>
		/// Spreads the period evenly over the daily reward at the building's current level; a
		/// reward of 8 over 86400 s gives 10800 s per item.
		/// </summary>
		private double TimeForOneItem(BuildingID id)
		{
			var buildingLVL = BuildingUtils.GetBuildingLevel(id);
			var reward = BuildingUtils.GetDailyReward(id, buildingLVL);
			return GetStartTimeInSeconds() / reward.Value;
		}


		/// <summary>
		/// Only Expired acts, dispatching the shared signal if it exists; a value outside the enum
		/// throws.
		/// </summary>
		protected override void OnStateChange(TimerState newState)
		{
			switch (newState)
			{
				case TimerState.Undefined:
					break;
				case TimerState.NotRunning:
					break;
				case TimerState.Running:
					break;
				case TimerState.Expired:
					if (_onTimerExpiredSignal != null)
					{
						_onTimerExpiredSignal.Dispatch();
					}
					break;
				default:
					throw new ArgumentOutOfRangeException("newState");
			}
		}
	}
}
