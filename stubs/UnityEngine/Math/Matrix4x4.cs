// Stand-in for the Unity engine (UnityEngine.Matrix4x4): the GUI matrix's type only; IMGUI draws nothing, so it holds no values.
namespace UnityEngine
{
    public struct Matrix4x4
    {
    }
}
