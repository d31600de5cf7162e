using UnityEngine;

namespace DorlaVia.WebGL
{
    // The web portal's purchase button, which the portal's special offer window holds.
    public class MiniPlayPurchasing : MonoBehaviour
    {
    }
}
