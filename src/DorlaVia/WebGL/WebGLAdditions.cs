/*
 * Stores a serializable list that pairs prefab link strings with parent Transforms; nothing here
 * reads it.
 */
using System;
using UnityEngine;

namespace DorlaVia.WebGL
{
    public class WebGLAdditions : MonoBehaviour
    {
        public PrefabSetup[] PrefabSetups;
    }

    [Serializable]
    public class PrefabSetup
    {
        public string PrefabLink;
        public Transform Parent;
    }
}
