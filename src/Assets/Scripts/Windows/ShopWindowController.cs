/*
 * Runs a shop window with three tabs (diamonds, coins, shields), each made of a tab button and a
 * root object that holds its content. Clicks on tab buttons and the opening context both go
 * through SelectTab, which leaves exactly one tab active. The window also handles game events,
 * restarting the free-offer timer when a reward window reports back.
 */
using System;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using Assets.Scripts.Graphic.Buttons;
using Assets.Scripts.Timers;

namespace Assets.Scripts.Windows{

	public class ShopWindowController : PuppetBaseWindowController 
	{
		public enum Tab
		{
			Diamonds,
			Coins, 
			Shields
		}
		[Space(10)]
		public ShopTabButton DiamondTabButton = null;
		public ShopTabButton CoinTabButton = null;
		public ShopTabButton ShieldTabButton = null;
		public GameObject DiamondsRootObject = null;
		public GameObject CoinsRootObject = null;
		public GameObject ShieldsRootObject = null;
		public FreeOfferTimerController FreeOfferTimer = null;

		[Space(10)]
		public Tab DefaultTab = Tab.Diamonds;
		
		/// <summary>
		/// Every event is marked as stopped here, whatever its ID, and only the single-reward event
		/// has any further effect.
		/// </summary>
		public override void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
		{
			stopPropagation = true;
        
			if (eventID == SingleRewardWindowController.GameEventID)
			{
				FreeOfferTimer.ResetTimer();
			}
		}
	
		/// <summary>
		/// Handlers are added here and removed in OnDisable, so clicks only switch tabs while the
		/// window is enabled; buttons left unassigned are skipped.
		/// </summary>
		private void OnEnable()
		{
			if (DiamondTabButton != null)
				DiamondTabButton.OnClickEvent += OnDiamondTabClicked;
			if (CoinTabButton != null)
				CoinTabButton.OnClickEvent += OnCoinTabClicked;
			if (ShieldTabButton != null)
				ShieldTabButton.OnClickEvent += OnShieldTabClicked;
		}

		private void OnDisable()
		{
			if (DiamondTabButton != null)
				DiamondTabButton.OnClickEvent -= OnDiamondTabClicked;
			if (CoinTabButton != null)
				CoinTabButton.OnClickEvent -= OnCoinTabClicked;
			if (ShieldTabButton != null)
				ShieldTabButton.OnClickEvent -= OnShieldTabClicked;
		}

		/// <summary>
		/// A Tab passed as context overrides DefaultTab, and any other context falls back to it.
		/// </summary>
		protected internal override void PrepareToOpenWindow(object context)
		{
			Tab startingTab = DefaultTab;
			if (context is Tab)
			{
				startingTab = (Tab)context;
			}
			
			// SelectTab turns the chosen tab on before turning the others off, so Diamonds ends
			// active here only when it is the starting tab.
			SetTabState(Tab.Diamonds, false);
			
			SelectTab(startingTab);
		}

		/// <summary>
		/// For example, Coins turns the coins root and button on and then turns Diamonds and
		/// Shields off. An out-of-range value throws from SetTabState before reaching the switch
		/// below.
		/// </summary>
		public void SelectTab(Tab tab)
		{
			SetTabState(tab, true);
			
			switch (tab)
			{
				case Tab.Diamonds:
					SetTabState(Tab.Coins, false);
					SetTabState(Tab.Shields, false);
					break;
				case Tab.Coins:
					SetTabState(Tab.Diamonds, false);
					SetTabState(Tab.Shields, false);
					break;
				case Tab.Shields:
					SetTabState(Tab.Diamonds, false);
					SetTabState(Tab.Coins, false);
					break;
				default:
					throw new ArgumentOutOfRangeException("tab");
			}
		}
        

		/// <summary>
		/// The root objects are used without a null check, so each must be assigned, while the tab
		/// buttons are optional.
		/// </summary>
		private void SetTabState(Tab tab, bool state)
		{
			switch (tab)
			{
				case Tab.Diamonds:
					DiamondsRootObject.SetActive(state);
					if (DiamondTabButton != null)
						DiamondTabButton.State = state;
					break;
				case Tab.Coins:
					CoinsRootObject.SetActive(state);
					if (CoinTabButton != null)
						CoinTabButton.State = state;
					break;
				case Tab.Shields:
					ShieldsRootObject.SetActive(state);
					if (ShieldTabButton != null)
						ShieldTabButton.State = state;
					break;
				default:
					throw new ArgumentOutOfRangeException("tab");
			}
		}
        
		private void OnDiamondTabClicked()
		{
			SelectTab(Tab.Diamonds);
		}

		private void OnCoinTabClicked()
		{
			SelectTab(Tab.Coins);
		}

		private void OnShieldTabClicked()
		{
			SelectTab(Tab.Shields);
		}
	}
}
