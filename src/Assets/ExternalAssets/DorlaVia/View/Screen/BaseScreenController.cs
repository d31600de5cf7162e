/*
 * Drives a screen's canvases and root objects from three flags: activated, occluded and focused.
 * The internal setters act only when a value really changes, and then call an overridable hook.
 * The activation and occlusion hooks enable or disable canvases and root objects of the
 * controller's own scene, following the selection settings and OcclusionMode. Focus also fires
 * OnScreenReady once, on the first focus after creation or after OnScreenClosing clears the flag.
 * Subclasses override the hooks to add their own behaviour, and call base where the canvas and
 * object handling must still run.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.View.Screen
{
    public class BaseScreenController : ViewEventBehaviour, IScreenController
    {
        /// <summary>
        /// Canvases chosen here are toggled on every activation change, and in SameAsDeactivation
        /// mode on occlusion changes too. DisableCanvasesSelection is read only when the mode is
        /// Included or Excluded.
        /// </summary>
        [Header("Deactivation Settings")]
        /// <summary>
        /// The canvases that will be affected on OnScreenActivationChange.
        /// </summary>
        public CanvasSelection OnDeactivationDisabledCanvases;
        public Canvas[] DisableCanvasesSelection;
        /// <summary>
        /// The objects that will be affected on OnScreenActivationChange.
        /// </summary>
        public DisableObjectSelection OnDeactivationDeactivatedObjects = DisableObjectSelection.All;
        /// <summary>
        /// Read only for the Included and Excluded object modes. Included acts on every listed
        /// object, wherever it sits in the hierarchy, and dereferences every entry.
        /// </summary>
        public GameObject[] DeactivationObjectsSelection;

        /// <summary>
        /// These occlusion canvas and object selections are used only when OcclusionMode is Custom.
        /// </summary>
        [Header("Occlusion Settings")]
        /// <summary>
        /// The mode to follow when this screen is occluded.
        /// </summary>
        public ScreenOcclusionMode OcclusionMode;
        /// <summary>
        /// The canvases that will be affected on OnScreenOcclusionChange.
        /// </summary>
        public CanvasSelection OnOcclusionDisabledCanvases;
        public Canvas[] OcclusionCanvasesSelection;
        /// <summary>
        /// The objects that will be affected on OnScreenOcclusionChange. 
        /// </summary>
        public DisableObjectSelection OnOcclusionDeactivateObjects = DisableObjectSelection.All;
        public GameObject[] OcclusionObjectsSelection;
        #region Screen Configuration properties
        private bool _isOccluded;
        private bool _hasFocus;
        /// <summary>
        /// Starts true, so SetActivated(true) on a fresh screen is ignored, while the first
        /// SetActivated(false) is a real change and applies the deactivation settings.
        /// </summary>
        private bool _isActivated = true;
        /// <summary>
        /// True once OnScreenReady has fired since creation or since the last OnScreenClosing.
        /// </summary>
        private bool _firstFocus;

        /// <summary>
        /// Check if this scene has focus to receive inputs (It is not occluded by another screen).
        /// </summary>
        public bool HasFocus { get { return _hasFocus; } }

        /// <summary>
        /// Check if something is covering up this screen.
        /// </summary>
        public bool IsOccluded { get { return _isOccluded; } }

        public bool IsActivated { get { return _isActivated; } }
        #endregion

        /// <summary>
        /// Drops the references to the inspector-assigned arrays after the base cleanup has run.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisableCanvasesSelection = null;
            DeactivationObjectsSelection = null;

            OcclusionCanvasesSelection = null;
            OcclusionObjectsSelection = null;
        }

        /// <summary>
        /// The call is ignored when the value is unchanged, so repeated calls never re-run the hook
        /// and never toggle objects twice. The flag is stored before the hook runs, because the
        /// hook reads _isActivated rather than its argument.
        /// </summary>
        internal void SetActivated(bool activated)
        {
            if (activated != _isActivated)
            {
                _isActivated = activated;
                OnScreenActivationChange(_isActivated);
            }
        }
        /// <summary>
        /// Same change-only rule as SetActivated. The hooks read the already updated _isOccluded.
        /// </summary>
        internal void SetOccluded(bool occluded)
        {
            if (occluded != _isOccluded)
            {
                _isOccluded = occluded;
                OnScreenOcclusionChange(_isOccluded);
            }
        }

        /// <summary>
        /// Is called internally when the screen receives focus. To receive callback, override OnScreenFocusChange
        /// </summary>
        /// <param name="focus"></param>
        internal void SetFocus(bool focus)
        {
            if (focus != _hasFocus)
            {
                _hasFocus = focus;
                OnScreenFocusChange(_hasFocus);
                // OnScreenReady runs after OnScreenFocusChange, and only on the first gain of
                // focus. For example, focus true, false, true fires it once.
                if (_hasFocus && !_firstFocus)
                {
                    _firstFocus = true;
                    OnScreenReady();
                }
            }
        }

        #region IScreenController
        /// <summary>
        /// Called during the screen loading phase
        /// </summary>
        public virtual void InitializeScreen()
        {}
        /// <summary>
        /// Called right before calling 'OnScreenOpened'
        /// </summary>
        public virtual void PrepareScreen(params object[] list)
        {
        }
        /// <summary>
        /// Called when the screen receives focus or it loses it.
        /// </summary>
        public virtual void OnScreenFocusChange(bool hasFocus)
        { }

        public virtual void OnScreenOpened()
        {
        }
        
        /// <summary>
        /// Called the first time the scene is opened, when the loading is done
        /// </summary>
        public virtual void OnScreenReady()
        { }
        /// <summary>
        /// Called when the scene is about to be closed.
        /// </summary>
        public virtual void OnScreenClosing()
        {
            // Clearing the flag makes the next focus after a reopen fire OnScreenReady again, so
            // overrides must call base to keep this.
            _firstFocus = false;
        }

        public virtual void OnScreenActivationChange(bool activated)
        {
            // NoAction applies the deactivation settings whatever the occlusion state.
            // SameAsDeactivation skips the change while occluded, because the same set is already
            // off from occlusion. When the occlusion later clears, OnScreenOcclusionChange applies
            // it, since the screen is activated.
            switch (OcclusionMode)
            {
                case ScreenOcclusionMode.NoAction:
                default:
                    SetActivityWithSettings(_isActivated, OnDeactivationDisabledCanvases, DisableCanvasesSelection, OnDeactivationDeactivatedObjects, DeactivationObjectsSelection);
                    break;
                case ScreenOcclusionMode.SameAsDeactivation:
                    if (!_isOccluded)
                    {
                        SetActivityWithSettings(_isActivated, OnDeactivationDisabledCanvases, DisableCanvasesSelection, OnDeactivationDeactivatedObjects, DeactivationObjectsSelection);
                    }
                    break;
                // When both sets are applied, the later call wins for objects in both sets. On
                // activation while occluded, the occlusion set is applied last, so shared objects
                // stay off. On deactivation, the deactivation set is applied last.
                case ScreenOcclusionMode.Custom:
                    //Revert occlusion and then deactivation
                    if (_isActivated)
                    {
                        SetActivityWithSettings(_isActivated, OnDeactivationDisabledCanvases, DisableCanvasesSelection, OnDeactivationDeactivatedObjects, DeactivationObjectsSelection);
                        if (_isOccluded)
                        {
                            SetActivityWithSettings(false, OnOcclusionDisabledCanvases, OcclusionCanvasesSelection, OnOcclusionDeactivateObjects, OcclusionObjectsSelection);
                        }
                    }
                    else
                    {
                        //We want to deactivate the screen but keep the occlusion settings
                        if (_isOccluded)
                        {
                            SetActivityWithSettings(true, OnOcclusionDisabledCanvases, OcclusionCanvasesSelection, OnOcclusionDeactivateObjects, OcclusionObjectsSelection);
                        }
                        SetActivityWithSettings(false, OnDeactivationDisabledCanvases, DisableCanvasesSelection, OnDeactivationDeactivatedObjects, DeactivationObjectsSelection);
                    }
                    break;
            }
        }

        /// <summary>
        /// Occlusion is acted on only while the screen is activated. When inactive, the flag is
        /// just stored, and OnScreenActivationChange applies it later. NoAction ignores occlusion
        /// entirely.
        /// </summary>
        public virtual void OnScreenOcclusionChange(bool occluded)
        {
            switch (OcclusionMode)
            {
                case ScreenOcclusionMode.NoAction:
                default:
                    break;
                case ScreenOcclusionMode.SameAsDeactivation:
                    if (_isActivated)
                    {
                        SetActivityWithSettings(!occluded, OnDeactivationDisabledCanvases, DisableCanvasesSelection, OnDeactivationDeactivatedObjects, DeactivationObjectsSelection);
                    }
                    break;
                case ScreenOcclusionMode.Custom:
                    if (_isActivated)
                    {
                        SetActivityWithSettings(!occluded, OnOcclusionDisabledCanvases, OcclusionCanvasesSelection, OnOcclusionDeactivateObjects, OcclusionObjectsSelection);
                    }
                    break;
            }
        }
     
        /// <summary>
        /// Canvases are handled first, then objects, and only the root objects of this controller's
        /// scene are scanned. GetComponents runs on the roots alone, so canvases on child objects
        /// are not found by All or Excluded. Example: roots UI (with a Canvas) and World, with
        /// CanvasSelection.All and AllExceptCanvases. The UI canvas component is toggled, World is
        /// SetActive-toggled, and the UI object itself stays active.
        /// </summary>
        private void SetActivityWithSettings(bool active, CanvasSelection onDeactivationDisabledCanvases, Canvas[] disableCanvasesSelection, DisableObjectSelection onDeactivationDeactivatedObjects, GameObject[] deactivationObjectsSelection)
        {
            // The list exists only for AllExceptCanvases; it collects the objects whose canvases
            // were toggled in the canvas pass.
            System.Collections.Generic.List<GameObject> ignoredGameObjects = null;
            if (onDeactivationDeactivatedObjects == DisableObjectSelection.AllExceptCanvases)
            ignoredGameObjects = new System.Collections.Generic.List<GameObject>();

            switch (onDeactivationDisabledCanvases)
            {
                case CanvasSelection.None:
                default:
                    break;
                case CanvasSelection.All:
                    //Because this is executed only after the screen has been instantiated, GameObject.Find would return null.
                    foreach (GameObject rootGo in this.gameObject.scene.GetRootGameObjects())
                    {
                        Canvas[] cComponent = rootGo.GetComponents<Canvas>();
                        if (cComponent != null)
                        {
                            for (int i = 0; i < cComponent.Length; i++)
                            {
                                Canvas c = cComponent[i];
                                c.enabled = active;
                                if (ignoredGameObjects != null)
                                ignoredGameObjects.Add(c.gameObject);
                            }
                        }
                    }
                    break;
                case CanvasSelection.Included:
                    for (int i = 0; i < disableCanvasesSelection.Length; i++)
                    {
                        Canvas c = disableCanvasesSelection[i];
                        c.enabled = active;
                        if (ignoredGameObjects != null)
                        ignoredGameObjects.Add(c.gameObject);
                    }
                    break;
                case CanvasSelection.Excluded:
                    foreach (GameObject rootGo in this.gameObject.scene.GetRootGameObjects())
                    {
                        Canvas[] cComponent = rootGo.GetComponents<Canvas>();
                        if (cComponent != null)
                        {
                            for (int i = 0; i < cComponent.Length; i++)
                            {
                                Canvas c = cComponent[i];
                                // A canvas listed in the selection is skipped; every other root
                                // canvas is toggled.
                                if (System.Array.IndexOf(disableCanvasesSelection, c) == -1)
                                {
                                    c.enabled = active;
                                    if (ignoredGameObjects != null)
                                    ignoredGameObjects.Add(c.gameObject);
                                }
                            }
                        }
                    }
                    break;
            }

            switch (onDeactivationDeactivatedObjects)
            {
                case DisableObjectSelection.None:
                default:
                    break;
                case DisableObjectSelection.All:
                    foreach (GameObject go in this.gameObject.scene.GetRootGameObjects())
                    {
                        go.SetActive(active);
                    }
                    break;
                // Roots whose canvas was toggled above are spared. If the canvas selection is
                // None, the list stays empty and every root is toggled. With Included, a listed
                // canvas that is not on a root object spares nothing.
                case DisableObjectSelection.AllExceptCanvases:
                    if (ignoredGameObjects != null)
                    {
                        foreach (GameObject go in this.gameObject.scene.GetRootGameObjects())
                        {
                            if (ignoredGameObjects.IndexOf(go) == -1)
                            {
                                go.SetActive(active);
                            }
                        }
                    }
                    break;
                case DisableObjectSelection.Included:
                    for (int i = 0; i < deactivationObjectsSelection.Length; i++)
                    {
                        GameObject go = deactivationObjectsSelection[i];
                        go.SetActive(active);
                    }
                    break;
                // Toggles every root object that is not in the list; listed objects keep their
                // current state.
                case DisableObjectSelection.Excluded:
                    foreach (GameObject go in this.gameObject.scene.GetRootGameObjects())
                    {
                        if (System.Array.IndexOf(deactivationObjectsSelection, go) == -1)
                        {
                            go.SetActive(active);
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
