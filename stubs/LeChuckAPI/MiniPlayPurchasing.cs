using UnityEngine;

namespace DorlaVia.WebGL
{
    // Stand-in for the web portal's purchase button (the portal's billing is not rebuilt): the portal's special
    // offer window holds one, and that window refuses to open where portal purchases are not supported.
    public class MiniPlayPurchasing : MonoBehaviour
    {
    }
}
