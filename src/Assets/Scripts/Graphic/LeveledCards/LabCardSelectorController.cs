/*
 * Empty component; it only lets a scene object carry this type.
 */
using UnityEngine;


namespace Assets.Scripts.Graphic.LeveledCards
{
    public class LabCardSelectorController : MonoBehaviour
    {
    }
}
