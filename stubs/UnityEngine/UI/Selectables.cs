// Stand-in for the Unity engine (UnityEngine.UI): plain state holders; nothing is drawn and no pointer is read (a click is the button's onClick event).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock : IEquatable<ColorBlock>
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;

        public bool Equals(ColorBlock other)
        {
            return normalColor == other.normalColor && highlightedColor == other.highlightedColor
                && pressedColor == other.pressedColor && disabledColor == other.disabledColor;
        }

        public override bool Equals(object obj)
        {
            return obj is ColorBlock && Equals((ColorBlock)obj);
        }

        public override int GetHashCode()
        {
            return normalColor.GetHashCode() ^ highlightedColor.GetHashCode() ^ pressedColor.GetHashCode() ^ disabledColor.GetHashCode();
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool _interactable = true;
        /// <summary>
        /// Starts as default(ColorBlock), with all four colours clear black, while Unity's
        /// Selectable starts with ColorBlock.defaultColorBlock, which is white and light greys.
        /// </summary>
        [SerializeField]
        private ColorBlock _colors;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public ColorBlock colors
        {
            get { return _colors; }
            set { _colors = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }
    }
}
