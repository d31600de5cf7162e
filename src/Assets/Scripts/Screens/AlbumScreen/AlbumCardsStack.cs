/*
 * A Unity component class that declares no fields or methods.
 */
using UnityEngine;

namespace Assets.Scripts.Screens.AlbumScreen
{
    public class AlbumCardsStack : MonoBehaviour
    {
    }
}
