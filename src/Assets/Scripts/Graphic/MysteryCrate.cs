using UnityEngine;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// One crate of the mystery box window: it shows the object of its state (closed, ready to open, open, or
    /// ready to claim as the last crate before a puzzle piece) and hides the others.
    /// </summary>
    public class MysteryCrate : MonoBehaviour
    {
        public GameObject ClosedObject;
        public GameObject ReadyForOpenObject;
        public GameObject OpenObject;
        public GameObject ReadyToClaimObject;

        public void SetToClosed()
        {
            Show(ClosedObject);
        }

        public void SetToReadyForOpen()
        {
            Show(ReadyForOpenObject);
        }

        // Shows the crate open, instant or not.
        public void SetToOpen(bool instant)
        {
            Show(OpenObject);
        }

        public void SetToReadyToClaim()
        {
            Show(ReadyToClaimObject);
        }

        private void Show(GameObject stateObject)
        {
            foreach (GameObject state in new[] { ClosedObject, ReadyForOpenObject, OpenObject, ReadyToClaimObject })
            {
                state.SetActive(state == stateObject);
            }
        }
    }
}
