/*
 * Shows the player's leaderboard position and, when it has moved since the last known one, how
 * many places it rose or fell; a click opens the leaderboard window. While enabled it listens to
 * its button and to the player leaderboard's loaded signal, refreshing on enable and on each load.
 * Both listeners are removed on disable, and a flag blocks reopening until the window's close
 * callback runs.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Playfab;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.Buttons
{
	public class LeaderboardButton : MonoBehaviour
	{
		public Button Button;
		public ValueDisplay Position;
		public ValueDisplay PositionUpdateUp;
		public ValueDisplay PositionUpdateDown;

		private bool _buttonClicked;

		public void OnEnable()
		{
			if (Button != null)
			{
				Button.onClick.AddListener(OnClicked);
			}

			UpdateVisual();

			// The subscription is skipped without a PlayfabManager instance, matching the same
			// guard on unsubscribe in OnDisable.
			if (PlayfabManager.Instance)
			{
				Leaderboards.Instance.Player.SignalOnLoaded.AddListener(UpdateVisual);
			}
		}

		public void OnDisable()
		{
			if (Button != null)
			{
				Button.onClick.RemoveListener(OnClicked);
			}

			if (PlayfabManager.Instance)
			{
				Leaderboards.Instance.Player.SignalOnLoaded.RemoveListener(UpdateVisual);
			}
		}

		private void UpdateVisual()
		{
			if (!PlayfabManager.Instance)
			{
				return;
			}

			if (Position)
			{
				Position.UpdateValue(PlayfabManager.Instance.PlayerPosition);
			}

			if (PositionUpdateUp && PositionUpdateDown)
			{
				int diff = PlayfabManager.Instance.PlayerPosition - PlayfabManager.Instance.LastPlayerPosition;
				int posChange = Mathf.Abs(diff);

				// A LastPlayerPosition of -1 or no change hides both indicators; otherwise, e.g.
				// moving from 7 to 4 gives diff -3, so only the up indicator shows 3.
				if (PlayfabManager.Instance.LastPlayerPosition != -1 && posChange != 0)
				{
					// New position is lower numerically
					if (diff < 0)
					{
						PositionUpdateDown.gameObject.SetActive(false);
						PositionUpdateUp.gameObject.SetActive(true);

						PositionUpdateUp.UpdateValue(posChange);
					}
					else
					{
						PositionUpdateUp.gameObject.SetActive(false);
						PositionUpdateDown.gameObject.SetActive(true);

						PositionUpdateDown.UpdateValue(posChange);
					}
				}
				else
				{
					PositionUpdateUp.gameObject.SetActive(false);
					PositionUpdateDown.gameObject.SetActive(false);
				}
			}
		}

		private void OnClicked()
		{
			if (!_buttonClicked)
			{
				SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
				WindowManager.Instance.OpenWindow(WindowID.LeaderboardWindow, WindowManager.GetParentWindowDetail(this.gameObject), null, OnWindowClosedCallback);
				_buttonClicked = true;
			}
		}

		public void OnWindowClosedCallback(WindowDetail detail, object ctx)
		{
			_buttonClicked = false;
		}
	}
}
