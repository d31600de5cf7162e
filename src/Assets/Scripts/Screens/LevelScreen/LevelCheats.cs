/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
namespace Assets.Scripts.Screens.LevelScreen
{
    using UnityEngine;
    using Scripts.Core;
    using Scripts.Screens.LevelScreen;

    public class LevelCheats : MonoBehaviour
    {
    }
}
