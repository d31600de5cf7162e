/*
 * Calls one assignable callback when a pointer press begins on this UI object, and tracks through
 * IsDown whether a press is in progress. A press ends when the pointer is released or leaves the
 * object, after which the next press fires the callback again.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Core
{
    public class PointerDownListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public bool IsDown { get; private set; }

        private event Action ClickEvent;

        /// <summary>
        /// The setter replaces every handler on the event rather than adding one, and assigning
        /// null clears it.
        /// </summary>
        public Action OnClickEvent
        {
            get
            {
                return ClickEvent;
            }

            set
            {
                ClickEvent = value;
            }
        }

        private void Start()
        {
            IsDown = false;
        }

        #region IPointerDownHandler implementation

        public void OnPointerDown(PointerEventData eventData)
        {
            // Only the first down of a press fires, so a second pointer going down before release
            // or exit does not repeat the callback.
            if (!IsDown && ClickEvent != null)
            {
                ClickEvent();
            }
            IsDown = true;
        }

        #endregion

        #region IPointerUpHandler implementation

        public void OnPointerUp(PointerEventData eventData)
        {
            IsDown = false;
        }

        #endregion

        #region IPointerExitHandler implementation

        public void OnPointerExit(PointerEventData eventData)
        {
            IsDown = false;
        }

        #endregion
    }
}
