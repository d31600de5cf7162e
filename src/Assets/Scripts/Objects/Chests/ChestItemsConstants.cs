/*
 * A component with no fields or behaviour: its constructor, Start and Update bodies are empty.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.Chests
{
    public class ChestItemsConstants : MonoBehaviour
    {
        public ChestItemsConstants()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
