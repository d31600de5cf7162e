/*
 * Shows the player's name, level and XP fill, and refreshes them through PlayfabManager signals
 * while enabled. AddXP launches a flying XP effect and credits the XP to the player straight away.
 * When the effect finishes, a coroutine animates the bar up to the new value. While that animation
 * runs, the signal handlers for progress and level skip their updates, so the new values do not
 * jump ahead of it.
 */
using Assets.ExternalAssets.DorlaVia.View.Window;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Dough.View;
using Assets.Scripts.Playfab;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ProfileDisplay : MonoBehaviour {

	public Text NameText;
	public Text LevelNumber;
	public Image ProgressFill;
	public Image ProgressFillAdditional;
	public GameObject XPFly;
	/// <summary>
	/// Set in AddXP and cleared only at the end of AddinProgressAnimation.
	/// </summary>
	private bool _xpAnimationRunning;
	private bool _bListenerRegistered;
	private int _levelBeforeAnim;
	private float _progressBeforeAnim;
	/// <summary>
	/// Raised when the level-up window opens and cleared by its close callback. The bar animation
	/// waits on it.
	/// </summary>
	private bool _openedLevelUp = false;

	void OnEnable() {
		UpdateAll();
		Subscribe();
	}

	void OnDisable() {
		_xpAnimationRunning = false;
		Unsubscribe();
	}

	void Subscribe() {
		if (!_bListenerRegistered) {
			_bListenerRegistered = true;
			Singleton<PlayfabManager>.Instance.SignalOnPlayerInfoLoaded.AddListener(UpdateName);
			Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.AddListener(UpdateLevel);
			Singleton<PlayfabManager>.Instance.Player.SignalOnXPChanged.AddListener(UpdateProgress);
		}
	}

	void Unsubscribe() {
		if (_bListenerRegistered) {
			_bListenerRegistered = false;
			if (Singleton<PlayfabManager>.Instance != null) {
				Singleton<PlayfabManager>.Instance.SignalOnPlayerInfoLoaded.RemoveListener(UpdateName);
				Singleton<PlayfabManager>.Instance.Player.SignalOnLevelChanged.RemoveListener(UpdateLevel);
				Singleton<PlayfabManager>.Instance.Player.SignalOnXPChanged.RemoveListener(UpdateProgress);
			}
		}

	}

	void UpdateAll() {
		UpdateName();
		UpdateProgress();
		UpdateLevel();
	}

	/// <summary>
	/// The int parameter lets this serve as the XP-changed listener. Its value is ignored and the
	/// fill is always read fresh from the player.
	/// </summary>
	void UpdateProgress(int obj = -1) {
		if (ProgressFill && !_xpAnimationRunning) {
			ProgressFill.fillAmount = Singleton<PlayfabManager>.Instance.Player.GetProgressInLevel();
		}
	}

	void UpdateLevel() {
		if (_xpAnimationRunning) {
			return;
		}
		if (LevelNumber) {
			LevelNumber.text = Singleton<PlayfabManager>.Instance.Player.Level.ToString();
		}
	}

	void CheckLevelUp() {
		// A return of -1 means there is no level to announce, so no window opens.
		int levelUp = Singleton<PlayfabManager>.Instance.Player.FirstUnsubscribeLevel();
		if (levelUp != -1) {
			Singleton<WindowManager>.Instance.OpenWindow(
					WindowID.PlayerLevelUpWindow,
					null,
					levelUp,
					OnCloseLevelUp
				);
			_openedLevelUp = true;
		}
	}

	private void OnCloseLevelUp(WindowDetail detail, object contex) {
		_openedLevelUp = false;
	}

	/// <summary>
	/// This overload lets UpdateLevel be registered on the level-changed signal, which passes an
	/// int.
	/// </summary>
	void UpdateLevel(int obj) {
		UpdateLevel();
	}

	void UpdateName() {
		if (NameText) {
			NameText.text = Singleton<PlayfabManager>.Instance.PlayerName;
		}
	}

	public void AddXP(int amount, Vector3 startPosition) {
		_xpAnimationRunning = true;
		// The level is captured before the XP is added, so the coroutine can count the
		// levels gained. For example, if level 4 becomes 6, two passes follow.
		_levelBeforeAnim = Singleton<PlayfabManager>.Instance.Player.Level;
		Singleton<PlayfabManager>.Instance.Player.XP += amount;
		if (XPFly) {
			var animXP = Instantiate(XPFly, transform.parent);
			var xpFly = animXP.GetComponent<XPFlyAnimation>();
			if (xpFly) {
				xpFly.Initialize(amount, startPosition, LevelNumber.GetComponent<RectTransform>().position,
					FinishedAnimationXP);
				xpFly.transform.SetAsLastSibling();
				xpFly.transform.localPosition = Vector3.zero;
				_progressBeforeAnim = ProgressFill.fillAmount;
			} else {
				Destroy(animXP.gameObject);
				FinishedAnimationXP();
			}
		} else {
			FinishedAnimationXP();
		}
	}

	private void FinishedAnimationXP() {
		StartCoroutine(AddinProgressAnimation());
	}

	IEnumerator AddinProgressAnimation() {

		// With levels 4 to 6, levelsGained starts at 2.
		int levelsGained = Singleton<PlayfabManager>.Instance.Player.Level - _levelBeforeAnim;
		float actualprogress = Singleton<PlayfabManager>.Instance.Player.GetProgressInLevel();

		float helpTime = 0;

		if (ProgressFillAdditional) {
			ProgressFillAdditional.gameObject.SetActive(true);
		}
		// Each gained level fills the bar to full over about one second, because helpTime adds
		// deltaTime until it passes 1. Next the level-up window opens and the loop waits for it to
		// close. Then the bar resets and the level text steps up by one: 6-1=5 first, then 6.
		while (levelsGained > 0) {
			if (ProgressFillAdditional) {
				ProgressFillAdditional.fillAmount = 1;
			}

			var beforeProgress = ProgressFill.fillAmount;
			helpTime = 0;
			while (helpTime <= 1) {
				helpTime += Time.deltaTime;
				ProgressFill.fillAmount = Mathf.Lerp(beforeProgress, 1, helpTime);
				yield return null;
			}
			CheckLevelUp();
			while (_openedLevelUp) { yield return null; }
			ProgressFill.fillAmount = 0;
			levelsGained--;
			LevelNumber.text = (Singleton<PlayfabManager>.Instance.Player.Level - levelsGained).ToString();
		}
		// The extra fill jumps to the final progress, showing the target while the main fill
		// catches up.
		if (ProgressFillAdditional) {
			ProgressFillAdditional.fillAmount = actualprogress;
		}

		var progressBefore = ProgressFill.fillAmount;
		helpTime = 0;
		while (helpTime <= 1) {
			helpTime += Time.deltaTime;
			ProgressFill.fillAmount = Mathf.Lerp(progressBefore, actualprogress, helpTime);
			yield return null;
		}
		if (ProgressFillAdditional) {
			ProgressFillAdditional.gameObject.SetActive(false);
		}
		// The flag is cleared before the refresh calls, since both return early while it is set.
		// The last CheckLevelUp announces any level still pending.
		_xpAnimationRunning = false;
		UpdateProgress();
		UpdateLevel();
		CheckLevelUp();
	}
}
