/*
 * An empty MonoBehaviour that declares no fields or methods of its own.
 */
using UnityEngine;
using Infinario;


namespace Infinario.Sender
{
    class InfinarioMonoBehaviour : MonoBehaviour
    {

    }
}
