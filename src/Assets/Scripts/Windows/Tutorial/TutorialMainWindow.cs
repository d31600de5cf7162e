/*
 * PrepareToOpenWindow takes a TutorialContext, links the context's task to this window and to the
 * context's controller, and resets the part counter to the first stored position. Each accepted
 * click advances the task and then the window's own counter, so both move one step per click. The
 * click listener exists only while the window is enabled.
 */
using System.Collections.Generic;
using Assets.ExternalAssets.DorlaVia.View.Window;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Windows.Tutorial
{
    // The window of a tutorial step: it points at each interactible object of its context in turn;
    // a click on the window addresses the task, and the click on the last object closes it.
    public class TutorialMainWindow : ABaseWindowController
    {
        public Button ClickButton;
        public RectTransform Pointer;

        private TutorialContext _context;
        private int _part;

        public static List<Vector2> GetObjectTransforms(List<GameObject> objects)
        {
            var positions = new List<Vector2>();
            foreach (var obj in objects)
            {
                // Only x and y of the world position are kept, because the implicit
                // Vector3-to-Vector2 conversion drops z.
                positions.Add(obj.transform.position);
            }
            return positions;
        }

        protected internal override void PrepareToOpenWindow(object context)
        {
            _context = (TutorialContext) context;
            _part = 0;
            _context.Task.WindowRef = this;
            // The as cast gives null when the controller is not a ViewEventBehaviour, so
            // ActiveWindowRef can be null.
            _context.Task.ActiveWindowRef = _context.Controller as ExternalAssets.DorlaVia.View.ViewEventBehaviour;
            ShowPart();
        }

        private void OnEnable()
        {
            if (ClickButton != null)
            {
                ClickButton.onClick.AddListener(OnWindowClick);
            }
        }

        private void OnDisable()
        {
            if (ClickButton != null)
            {
                ClickButton.onClick.RemoveListener(OnWindowClick);
            }
        }

        private void OnWindowClick()
        {
            if (_context == null || !_context.ReactOnClick)
            {
                return;
            }
            // The task moves first, then the window. With three positions, the first two clicks
            // move the pointer to positions 1 and 2, and the third click closes the window.
            _context.Task.NextPart();
            _part++;
            if (_part >= _context.ObjectsPositions.Count)
            {
                CloseWindow();
            }
            else
            {
                ShowPart();
            }
        }

        private void ShowPart()
        {
            // With no positions the pointer stays where it was, and the first accepted click
            // closes the window.
            if (Pointer != null && _part < _context.ObjectsPositions.Count)
            {
                Pointer.position = _context.ObjectsPositions[_part];
            }
        }
    }
}
