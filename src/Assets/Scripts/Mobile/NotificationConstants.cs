/*
 * Serializable settings for local notifications: text terms, sound, vibration, light colour,
 * icons, execution mode and a reward tied to clicking the notification. Both classes share the
 * same fields and defaults, but only BaseNotification carries a delay.
 */
using UnityEngine;
using Assets.Scripts.Core;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Utils;
using Assets.SimpleAndroidNotifications;

namespace Assets.Scripts.Mobile
{
	/// <summary>
	/// Notification scheduled a fixed time ahead, with sound, vibration and light on by default.
	/// </summary>
	[System.Serializable]
	public class BaseNotification
	{
		public int UniqueID;
		public string UniqueStringID;
		/// <summary>
		/// Seconds to wait before the notification fires.
		/// </summary>
		public int DelayInSeconds;
		public I2TermSelector TitleTerm;
		public I2TermSelector MessageTerm;
		public bool Sound = true;
		public bool Vibrate = true;
		public bool Light = true;
		public Color LightColor = Color.red;
		public NotificationIcon SmallIcon = NotificationIcon.Dollar;
		public string LargeIcon = "app_icon";
		public NotificationExecuteMode ExecuteMode = NotificationExecuteMode.Exact;
		/// <summary>
		/// Reward tied to a click on the notification.
		/// </summary>
		public MultiReward ClickReward;
	}

	/// <summary>
	/// Same settings as BaseNotification but without a delay, so the firing time must come from
	/// elsewhere.
	/// </summary>
	[System.Serializable]
	public class DynamicNotification
	{
		public int UniqueID;
		public string UniqueStringID;
		public I2TermSelector TitleTerm;
		public I2TermSelector MessageTerm;
		public bool Sound = true;
		public bool Vibrate = true;
		public bool Light = true;
		public Color LightColor = Color.red;
		public NotificationIcon SmallIcon = NotificationIcon.Dollar;
		public string LargeIcon = "app_icon";
		public NotificationExecuteMode ExecuteMode = NotificationExecuteMode.Exact;
		public MultiReward ClickReward;
	}



}
