/*
 * Base for soccer player behaviours stored as ScriptableObject assets, each receiving the player's
 * intelligence on every call: subclasses must write Initialize and Think, while custom stats,
 * state updates and gizmo drawing default to nothing.
 */
using Assets.Scripts.Objects.LeveledCards.Stats;
using UnityEngine;

namespace Assets.Scripts.AI.Soccer
{
    public abstract class BaseSoccerBrain : ScriptableObject
    {
        public virtual PlayerStats CustomPlayerStats
        {
            get { return null; }
        }

        public abstract void Initialize(SoccerPlayerInteligence ai, params object[] additionalData);

        public virtual void UpdateState(SoccerPlayerInteligence ai, params object[] additionalData)
        {
        }

        public abstract void Think(SoccerPlayerInteligence ai);

        public virtual void DrawGizmos(SoccerPlayerInteligence ai)
        {
        }

        public virtual void DrawGizmosSelected(SoccerPlayerInteligence ai)
        {
        }
    }
}
