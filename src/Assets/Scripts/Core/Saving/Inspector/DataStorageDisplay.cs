/*
 * An empty serializable MonoBehaviour with no fields or methods, so attaching it adds no behaviour
 * of its own.
 */
using Assets.Scripts.Core.Saving;
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Saving.Inspector
{
    [Serializable]
    public class DataStorageDisplay : MonoBehaviour
    {

    }
}
