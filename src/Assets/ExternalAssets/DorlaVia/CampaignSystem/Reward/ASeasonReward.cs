/*
 * Holds a season reward's preset and star requirement, and keeps its unlocked and claimed flags on
 * an attached SeasonRewardSO, which stores them. Setting SeasonRewardSO moves the change listener
 * to the new object and dispatches an Explicit change. Later change events from that object are
 * re-sent through ChangeSignal along with the reward itself. LinkRequirementObjects must run
 * before a requirement unlock can mark the reward completed.
 */
using System;
using strange.extensions.signal.impl;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.ChangeType;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;


namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.Reward
{
	[Serializable]
	public abstract class ASeasonReward
	{
		public CampaignRewardPresetID PresetID;
		public SeasonStarRequirement CompletionSeasonRequirement;

		[UnityEngine.SerializeField]
		private SeasonRewardSO _seasonRewardSO;
		/// <summary>
		/// Reads false and ignores writes while no SeasonRewardSO is attached, so the flag exists
		/// only on that object.
		/// </summary>
		public bool IsRequirementCompleted { 
			get { return _seasonRewardSO != null ? _seasonRewardSO.Unlocked : false; }
			private set { if (_seasonRewardSO != null) _seasonRewardSO.Unlocked = value; }
		}



		public SeasonRewardSO SeasonRewardSO
		{
			get { return _seasonRewardSO; }
			// Unsubscribing first stops a replaced object from still forwarding its changes here.
			// Assigning null just detaches and still dispatches an Explicit change.
			set
			{
				//Unset old delegate
				if (_seasonRewardSO != null)
				{
					_seasonRewardSO.OnChangeEvent -= OnRewardClaimedChange;
				}
				_seasonRewardSO = value;
				//Set new delegate
				if (_seasonRewardSO != null)
				{
					_seasonRewardSO.OnChangeEvent += OnRewardClaimedChange;
				}

				DispatchChangeSignal(CampaignRewardChangeType.Explicit);
			}
		}

		//Runtime
		private readonly Signal<ASeasonReward, CampaignRewardChangeType> _changeSignal = new Signal<ASeasonReward, CampaignRewardChangeType>();
		public Signal<ASeasonReward, CampaignRewardChangeType> ChangeSignal
		{
			get
			{
				return _changeSignal;
			}
		}

		/// <summary>
		/// Listeners receive this reward along with the change type, so one handler can serve many
		/// rewards.
		/// </summary>
		public void DispatchChangeSignal(CampaignRewardChangeType changeType)
		{
			_changeSignal.Dispatch(this, changeType);
		}

    	/// <summary>
    	/// The handler is subscribed before linking, so any unlock raised during linking is already
    	/// handled.
    	/// </summary>
    	public void LinkRequirementObjects(ACampaignsManager aCampaignsManager)
		{
			//Add delegate for any requirements
			CompletionSeasonRequirement.OnUnlockEvent += OnRequirementsChange;
			CompletionSeasonRequirement.LinkToSourceObject(aCampaignsManager);
		}
		//See if all the requirements are met and if so unlock the reward
		private void OnRequirementsChange()
		{
			// Unlocks only once. A missing SO, an already unlocked reward, or a disabled or still
			// locked requirement leaves it unchanged.
			if(_seasonRewardSO != null && !_seasonRewardSO.Unlocked && CompletionSeasonRequirement.Enabled && CompletionSeasonRequirement.Unlocked)
			{
				IsRequirementCompleted = true;
			}
		}



		//----------------
		// QUERIES
		//----------------
		public bool IsClaimed()
		{
			return _seasonRewardSO != null ? _seasonRewardSO.Claimed : false;
		}

		//----------------
		// ACTIONS
		//----------------
		public bool SetClaimed(bool state)
		{
			// Returns false only when no SO is attached. An unchanged state still returns true
			// without writing.
			if(_seasonRewardSO == null)
			{
				return false;
			}

			if(_seasonRewardSO.Claimed == state)
			{
				return true; //no change, but not an error
			}
			_seasonRewardSO.Claimed = state;
			return true;
		}

		//----------
		// SEASON REWARD SO DELEGATES
		//----------
		private void OnRewardClaimedChange(CampaignRewardChangeType changeType)
		{
			DispatchChangeSignal(changeType);
		}
	}
}
