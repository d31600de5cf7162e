/*
 * Holds only a DisableInWebGL flag, true by default.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class WebGLDisabler : MonoBehaviour
    {
        public bool DisableInWebGL = true;
    }
}
