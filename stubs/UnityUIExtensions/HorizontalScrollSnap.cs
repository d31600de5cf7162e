// Stand-in for Unity UI Extensions' HorizontalScrollSnap (a paged carousel): it keeps the current page,
// capped at MaxPages where that is set, and raises OnSelectionPageChangedEvent when the page changes. It
// scrolls and lays out nothing.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable]
        public class SelectionPageChangedEventHandler : UnityEvent<int>
        {
        }

        public int MaxPages;

        public SelectionPageChangedEventHandler OnSelectionPageChangedEvent = new SelectionPageChangedEventHandler();

        public int CurrentPage { get; private set; }

        public void GoToScreen(int screenIndex)
        {
            if (MaxPages > 0 && screenIndex >= MaxPages)
            {
                screenIndex = MaxPages - 1;
            }
            if (screenIndex < 0 || screenIndex == CurrentPage)
            {
                return;
            }
            CurrentPage = screenIndex;
            OnSelectionPageChangedEvent.Invoke(CurrentPage);
        }

        public void ChangePage(int page)
        {
            GoToScreen(page);
        }

        public void UpdateLayout()
        {
        }
    }
}
