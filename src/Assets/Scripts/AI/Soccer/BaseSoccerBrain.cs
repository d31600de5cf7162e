using UnityEngine;

namespace Assets.Scripts.AI.Soccer
{
    public abstract class BaseSoccerBrain : ScriptableObject
    {
    }
}
