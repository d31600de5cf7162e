using Assets.ExternalAssets.DorlaVia.View;
using UnityEngine;

namespace Assets.Scripts.Windows.Tutorial
{
    // A tutorial step asset: each part moves CurrentIndex on, and the subclass acts on the view it was given.
    public class TutorialTask : ScriptableObject
    {
        public ViewEventBehaviour WindowRef;
        public ViewEventBehaviour ActiveWindowRef;

        public int CurrentIndex { get; private set; }

        public void NextPart()
        {
            GetNextPart();
        }

        protected virtual void GetNextPart()
        {
            CurrentIndex++;
        }
    }
}
