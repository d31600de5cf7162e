/*
 * Subscribes to the game-over event on enable and destroys its own game object when that event
 * fires.
 */
using Events;
using UnityEngine;

public class Player : MonoBehaviour
{
    void OnEnable()
    {
        EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>().AddListener(GameStateEvent.GameOver, OnGameEnd);

    }


    void OnGameEnd()
    {
        Destroy(gameObject);
    }

    void OnDisable()
    {

        // Unsubscribing on disable means a disabled or destroyed player no longer receives
        // game-over calls.
        EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>().RemoveListener(GameStateEvent.GameOver, OnGameEnd, false);
    }
}
