/*
 * Lets the player pick a control scheme from a row of buttons. Button i corresponds to id i in a
 * parallel string array. A click stores that id in ApplicationData.ControlType, saves it, and
 * moves a Selection marker onto the button. The marker is hidden while the window prepares to open
 * and is shown and positioned once it has opened.
 */
using Assets.Scripts.Data;
using static Assets.Scripts.Data.GlobalData;
using Assets.Scripts.Windows.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Windows
{
	public class ControlsWindowController : PuppetBaseWindowController
	{
		// Editor
		[Space(10)]
		public GameObject[] ControlsButtonGameObjects;
		/// <summary>
		/// Indexed in parallel with ControlsButtonGameObjects, so it needs at least as many
		/// entries.
		/// </summary>
		public string[] ControlButtonsIds;
		public RectTransform Selection;

		/// <summary>
		/// Holds the exact delegate instances, because RemoveListener only detaches a listener that
		/// matches the one added.
		/// </summary>
		private UnityAction[] _controlActions;

		//------------------------------------------------------------------------
		private void OnEnable()
		{
			LinkButtons();
		}

		private void OnDisable()
		{
			UnlinkButtons();
		}

		protected internal override void PrepareToOpenWindow(object context)
		{
			if(Selection != null)
			{
				Selection.gameObject.SetActive(false);
			}
		}

		protected internal override void OnWindowOpened()
		{
			if(Selection != null)
			{
				Selection.gameObject.SetActive(true);
			}

			UpdateSelection();
		}

		/// <summary>
		/// Copies the world position of the first button whose id matches the saved ControlType; if
		/// none matches, the marker stays where it was.
		/// </summary>
		private void UpdateSelection()
		{
			if(ControlsButtonGameObjects != null && Selection != null)
			{
				for(int i = 0; i < ControlsButtonGameObjects.Length; ++i)
				{
					string id = ControlButtonsIds[i];
					if(id == GlobalData.ApplicationData.ControlType)
					{
						RectTransform transform = ControlsButtonGameObjects[i].GetComponent<RectTransform>();
						Selection.position = transform.position;
						return;
					}
				}
			}
		}

		//------------------------------------------------------------------------
		// These are wrappers that we pass in to the onClick delegate with this value filled in
		// so we know which button to call.  Otherwise each of these buttons would need to have
		// a different delegate in Unity.
		private void LinkButtons()
		{
			if(ControlsButtonGameObjects != null)
			{
				// Rebuilt on every enable; the previous set was detached by UnlinkButtons in
				// OnDisable.
				_controlActions = new UnityAction[ControlsButtonGameObjects.Length];
				for(int i = 0; i < ControlsButtonGameObjects.Length; ++i)
				{
					Button button = ControlsButtonGameObjects[i].GetComponent<Button>();
					if(button != null)
					{
						// A fresh local per iteration gives each closure its own index; a lambda
						// capturing the for-loop variable would see its final value.
						int allowedIndex = i;
						_controlActions[i] = () => { OnControlsSet(allowedIndex); };
						button.onClick.AddListener(_controlActions[i]);
					}
				}
			}
		}

		private void UnlinkButtons()
		{
			if(ControlsButtonGameObjects != null && _controlActions != null)
			{
				// Bounded by both lengths in case the button array changed size since the actions
				// were created.
				for(int i = 0; i < ControlsButtonGameObjects.Length && i < _controlActions.Length; ++i)
				{
					Button button = ControlsButtonGameObjects[i].GetComponent<Button>();
					if(button != null && _controlActions[i] != null)
					{
						button.onClick.RemoveListener(_controlActions[i]);
					}
				}
			}
		}

		//------------------------------------------------------------------------
		// These get called by the button OnClick methods
		private void OnControlsSet(int index)
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

			GlobalData.ApplicationData.ControlType = ControlButtonsIds[index];
			// Saved immediately, so the choice persists without any further confirm step.
			GlobalData.ApplicationDS.Save();

			UpdateSelection();
		}
	}
}
