/*
 * Side of the field, Left (0) or Right (1).
 */
using UnityEngine;

namespace Assets.Scripts.AI
{
    public enum FieldSide : int
    {
        Left = 0,
        Right = 1
    }
}
