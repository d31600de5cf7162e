/*
 * Gives each scene object one private EnemyAIEvent channel, created in Awake. Every Enemy and
 * EnemyHealer that references this same component shares that one manager.
 */
using UnityEngine;
using Events;

/// <summary>
/// This is an event channel manager
/// add an empty gameObject to your scene, name it however you want "NestedChannels"
/// add a DragAndDropEnemyAIManager script to it.
/// dragging it to an Enemy or EnemyHealer will assign the channel for that object
/// </summary>
public class DragAndDropEnemyAIManager : MonoBehaviour
{
    public EventManager<EnemyAIEvent> enemyAIManager;

    void Awake()
    {
        enemyAIManager = new EventManager<EnemyAIEvent>();
    }
}
