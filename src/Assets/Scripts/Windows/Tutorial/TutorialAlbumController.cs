/*
 * Opens at most one album tutorial step per call, choosing the first of five steps whose task is
 * assigned and not yet recorded as played in GlobalData.HintsData. Each step reads a different
 * control from the stored parent, casting it to the controller type that owns that control, and
 * hands its transform to the main tutorial window with the task and a callback on that parent.
 * InitializeTutorial has to run first to store the parent. A null reference or failed cast is
 * caught and logged, and all tutorials are then marked played.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Navigation;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.MultiplayerScreen;
using Assets.Scripts.Utils.Analytics;
using Assets.Scripts.Windows.Extensions;
using Assets.ExternalAssets.DorlaVia.View.Window;
using UnityEngine;


namespace Assets.Scripts.Windows.Tutorial
{
	public class TutorialAlbumController: MonoBehaviour {
		/// <summary>
		/// Set only by InitializeTutorial and reused by later CallTutorialList calls; while it is
		/// null, the first matching step's member access throws and the handler marks all tutorials
		/// played.
		/// </summary>
		private UnityEngine.Object _parentController;
		/// <summary>
		/// An unassigned task skips its step, so a parent that assigns only its own step never
		/// reaches the casts for the other controller types.
		/// </summary>
		public TutorialTask AlbumTutorial1;
		public TutorialTask AlbumTutorial2;
		public TutorialTask AlbumTutorial3;
		public TutorialTask AlbumTutorial4;
		public TutorialTask AlbumTutorial5;

		public void InitializeTutorial(UnityEngine.Object parentController)
		{
			_parentController = parentController;
			CallTutorialList();	
		}

		public void CallTutorialList()
		{
			// Steps are checked in order 1 to 5 and the chain stops at the first match, so step 2
			// opens only once step 1 is played or unassigned.
			try {
				if (AlbumTutorial1 != null && !GlobalData.HintsData.AlbumTutorial1Played) {
						GlobalAnalytics.LogTutorialStart (TutorialStep.playerUpg.ToString (), 4);
						GlobalAnalytics.LogTutorialStep (TutorialStep.playerUpgStart.ToString (), 12);
						// Step 1 alone logs a tutorial start and passes an extra callback for when
						// the tutorial window opens; the other steps pass null there.
						var groupObjects = new List<GameObject>{     ((NavigationBarController)(object)_parentController).AlbumHint.gameObject };
						global::Assets.Scripts.Core.Singleton<global::Assets.ExternalAssets.DorlaVia.View.Window.WindowManager>.Instance.OpenWindow (	WindowID.TutorialMainWindow, null, new TutorialContext (AlbumTutorial1, TutorialMainWindow.GetObjectTransforms (groupObjects), _parentController, true), ((NavigationBarController)(object)_parentController).TutorialAlbumBtnWindowCallback, ((NavigationBarController)(object)_parentController).TutorialAlbumBtnOpenWindowCallback);
				} else if (AlbumTutorial2 != null && !GlobalData.HintsData.AlbumTutorial2Played) {																
						// If the card lookup for the default tutorial card ID yields null, reading
						// its gameObject throws a NullReferenceException that is caught below.
						var groupObjects = new List<GameObject>{((global::Assets.Scripts.Screens.AlbumScreen.AlbumScreenController)_parentController).TeamController.GetCardFromTeam (CardIDUtils.ToEnum (CardIDUtils.DefaultTutorial)).gameObject };
						global::Assets.Scripts.Core.Singleton<global::Assets.ExternalAssets.DorlaVia.View.Window.WindowManager>.Instance.OpenWindow (	WindowID.TutorialMainWindow, null, new TutorialContext (AlbumTutorial2, TutorialMainWindow.GetObjectTransforms (groupObjects), _parentController, true), ((global::Assets.Scripts.Screens.AlbumScreen.AlbumScreenController)_parentController).TutorialAlbumBtnWindowCallback, null);								
				} else if (AlbumTutorial3 != null && !GlobalData.HintsData.AlbumTutorial3Played) {							
						var groupObjects = new List<GameObject>{  ((UpgradeCardController)_parentController).Upgradebutton.gameObject };
						global::Assets.Scripts.Core.Singleton<global::Assets.ExternalAssets.DorlaVia.View.Window.WindowManager>.Instance.OpenWindow (	WindowID.TutorialMainWindow, null, new TutorialContext (AlbumTutorial3, TutorialMainWindow.GetObjectTransforms (groupObjects), _parentController, true), ((UpgradeCardController)_parentController).TutorialAlbumBtnWindowCallback, null);									
				} else if (AlbumTutorial4 != null && !GlobalData.HintsData.AlbumTutorial4Played) {							
						var groupObjects = new List<GameObject>{ ((PlayerUpgradeWindowController)_parentController).ContinueButton.gameObject };
						global::Assets.Scripts.Core.Singleton<global::Assets.ExternalAssets.DorlaVia.View.Window.WindowManager>.Instance.OpenWindow (	WindowID.TutorialMainWindow, null, new TutorialContext (AlbumTutorial4, TutorialMainWindow.GetObjectTransforms (groupObjects), _parentController, true), ((PlayerUpgradeWindowController)_parentController).TutorialAlbumBtnWindowCallback, null);															
				} else if (AlbumTutorial5 != null && !GlobalData.HintsData.AlbumTutorial5Played) {
						var groupObjects = new List<GameObject>{((MultiplayerScreenController)_parentController).StartMatchButton.gameObject };
						global::Assets.Scripts.Core.Singleton<global::Assets.ExternalAssets.DorlaVia.View.Window.WindowManager>.Instance.OpenWindow (	WindowID.TutorialMainWindow, null, new TutorialContext (AlbumTutorial5, TutorialMainWindow.GetObjectTransforms (groupObjects), _parentController, true), ((MultiplayerScreenController)_parentController).TutorialAlbumBtnWindowCallback, null);																									
				}
			} catch (NullReferenceException e) {
				HandleException (e, "NullReferenceException");
			} catch (InvalidCastException e) {
				HandleException (e, "InvalidCastException");
			}
		}
			
		/// <summary>
		/// After SetAllTutorialsPlayed, later CallTutorialList calls match no step, so a wrong
		/// parent type or a missing control does not retry and fail on every call.
		/// </summary>
		private void HandleException (Exception e, string type)
		{
				Debug.LogError ("Could not initialize album tutorial: " + type + ": " + e.Message + Environment.NewLine + e.StackTrace);
				GlobalData.HintsData.SetAllTutorialsPlayed ();
				GlobalAnalytics.LogTutorialStep (TutorialStep.TutCrashedAlbum.ToString (), 666);
		}
	}
}
