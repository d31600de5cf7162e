using System;
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using UnityEngine;
using Assets.Scripts.Core;
using UnityEngine.Events;

namespace Assets.ExternalAssets.DorlaVia.View
{
    /// <summary>
    /// Base View class for view hierarchy with view specific communication protocol
    /// </summary>
    [Serializable]
    public class ViewEventBehaviour : MonoBehaviour, IViewEventBehavior
    {
        #region ViewEvents Properties

        [Header("ViewEvents")] [SerializeField]
        [DisableInInspector]
        internal ViewEventBehaviour ParentViewEventBehaviour;

        [SerializeField]
        [DisableInInspector]
        internal System.Collections.Generic.List<ViewEventBehaviour> ChildViews;

        #endregion ViewEvents Properties

        /// <summary>
        /// ViewEvent constructor
        /// </summary>
        public ViewEventBehaviour()
        {
            ChildViews = new System.Collections.Generic.List<ViewEventBehaviour>(3);
        }

        #region ViewEventBehaviour IMPLEMENTATION
        
        public object Context { get { return this; }}

        public IViewEventBehavior ParentView { get { return ParentViewEventBehaviour; }}

        /// <summary>
        /// Dispose all behaviour elements, destroy command
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (ParentViewEventBehaviour != null && ParentViewEventBehaviour.ChildViews != null)
                ParentViewEventBehaviour.ChildViews.Remove(this);
            ParentViewEventBehaviour = null;
            ChildViews = null;
        }

        public int ChildCount()
        {
            return ChildViews.Count;
        }

        public IViewEventBehavior GetChildAt(int index)
        {
            if (index < ChildViews.Count && index >= 0)
                return ChildViews[index];
            return null;
        }

        public bool AddChildView(IViewEventBehavior viewEventBehavior)
        {
            var behaviour = viewEventBehavior as ViewEventBehaviour;

            if (behaviour == null)
                return false;

            if (behaviour.ParentViewEventBehaviour != null && behaviour.ParentViewEventBehaviour != this)
                behaviour.RemoveFromParent();

            behaviour.ParentViewEventBehaviour = this;

            if (!ChildViews.Contains(behaviour))
            {
                ChildViews.Add(behaviour);
                return true;
            }
            return false;
        }

        public bool RemoveChildView(IViewEventBehavior viewEventBehavior)
        {
            var behaviour = viewEventBehavior as ViewEventBehaviour;

            if (behaviour == null)
                return false;

            if (behaviour.ParentView != null)
                behaviour.ParentViewEventBehaviour = null;

            return ChildViews.Remove(behaviour);
        }


        public bool RemoveFromParent()
        {
            if (ParentView != null)
            {
                ParentView.RemoveChildView(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Propagate android key press event down the hierarchy
        /// </summary>
        /// <param name="stopPropagation"></param>
        public void PropagateBackKeyPress(out bool stopPropagation)
        {
            OnBackKeyPress(out stopPropagation);

            //if not handled, propagate event further
            if (!stopPropagation)
            {
                for (int i = ChildViews.Count - 1; i >= 0; i--)
                {
                    ChildViews[i].PropagateBackKeyPress(out stopPropagation);
                    if (stopPropagation) // handled
                        return;
                }
            }
        }
        /// <summary>
        /// Handle android key press event
        /// </summary>
        /// <param name="stopPropagation">true if event was handled</param>
        public virtual void OnBackKeyPress(out bool stopPropagation)
        {
            stopPropagation = false;
        }

        /// <summary>
        /// Propagate custom game event inside or outside the view using this protocol
        /// </summary>
        /// <param name="eventID">Custom event ID</param>
        /// <param name="bubbles">true if event is supposed to go outside</param>
        /// <param name="param">event parameters</param>
        public void PropagateGameEvent(string eventID, bool bubbles = true, object param = null)
        {
            bool stopPropagation;

            //before bubbling
            OnGameEvent(eventID, out stopPropagation, param);

            //if not handled, bubble event to the parent view
            if (!stopPropagation && bubbles && ParentView != null)
            {
                ParentView.PropagateGameEvent(eventID, true, param);
            }
        }

        /// <summary>
        /// Handle custom game event
        /// </summary>
        /// <param name="eventID">Custom event ID</param>
        /// <param name="stopPropagation">Set to true if event has been handled</param>
        /// <param name="param">additional parameters</param>
        public virtual void OnGameEvent(string eventID, out bool stopPropagation, object param = null)
        {
            stopPropagation = false;
        }
        
        #endregion ViewEventBehaviour IMPLEMENTATION
    }
}
