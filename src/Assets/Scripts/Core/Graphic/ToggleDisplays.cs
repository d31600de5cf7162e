using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// Shows the objects of one state and hides those of the other.
    /// </summary>
    public class ToggleDisplays : MonoBehaviour, IToggleable
    {
        public GameObject[] OnDisplays;
        public GameObject[] OffDisplays;

        public void SetState(bool state)
        {
            foreach (GameObject display in OnDisplays)
            {
                display.SetActive(state);
            }
            foreach (GameObject display in OffDisplays)
            {
                display.SetActive(!state);
            }
        }
    }
}
