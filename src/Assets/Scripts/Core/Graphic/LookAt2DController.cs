using UnityEngine;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// A player's head tracking, switched on and off by PlayerAnimationController.
    /// </summary>
    public class LookAt2DController : MonoBehaviour
    {
    }
}
