using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.ExternalAssets.DorlaVia.View
{
    public interface IViewEventBehavior
    {
        /// <summary>
        /// Returns the context associated with this instance. It is usually used for interactions with the model.
        /// May return null if no context was defined.
        /// To overriden or set the property.
        /// </summary>
        object Context { get; }

        bool AddChildView(IViewEventBehavior viewEventBehavior);
        bool RemoveChildView(IViewEventBehavior viewEventBehavior);
        bool RemoveFromParent();
        int ChildCount();
        IViewEventBehavior GetChildAt(int index);
        IViewEventBehavior ParentView { get; }
        void PropagateBackKeyPress(out bool stopPropagation);
        void OnBackKeyPress(out bool stopPropagation);        
        void PropagateGameEvent(string eventID, bool bubbles = true, object param = null);
        void OnGameEvent(string eventID, out bool stopPropagation, object param = null);
    }
}
