/*
 * Plays a searching animation driven by game state events and reports contact with the player.
 * OnEnable subscribes four handlers to the GameStateEvent manager from the repository, and OnDisable
 * removes the same four. Touching a trigger broadcasts PlayerFound on that manager, and the
 * GameOver that follows comes back to OnGameEnd, which destroys this object.
 */
using UnityEngine;

public class EnemySearcher : MonoBehaviour 
{
	public Animation searchAnimation;

	void OnEnable()
	{
        AddListeners();
	}

    void AddListeners()
    {
        Events.EventManager<GameStateEvent> gameStateManager = Events.EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>();
        gameStateManager.AddListener(GameStateEvent.GameStarted, StartSearching);
        gameStateManager.AddListener(GameStateEvent.GameResumed, ResumeSearching);
        gameStateManager.AddListener(GameStateEvent.GamePaused, PauseSearch);
        gameStateManager.AddListener(GameStateEvent.GameOver, OnGameEnd);
    }
  
    void OnTriggerEnter()
	{
        Events.EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>().Broadcast(GameStateEvent.PlayerFound);
	}

    void OnGameEnd()
    {
        // Stops the Animation found on this object, which need not be the one in searchAnimation.
        // Destroying the object then triggers OnDisable, which drops the subscriptions.
        GetComponent<Animation>().Stop();
        Destroy(gameObject);
    }

    void PauseSearch()
    {
        // Setting every state's speed to zero freezes playback in place, so ResumeSearching can
        // continue from the same frame by restoring speed 1 instead of restarting.
        foreach (AnimationState animationState in searchAnimation)
        {
                animationState.speed = 0;
        }
    }

    void ResumeSearching()
    {
        foreach (AnimationState animationState in searchAnimation)
        {
            animationState.speed = 1f;
        }
    }

    void StartSearching()
    {
        searchAnimation.Play();
    }

    void OnDisable()
    {
        RemoveListeners();
    }

    void RemoveListeners()
    {
        Events.EventManager<GameStateEvent> gameStateManager = Events.EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>();
        gameStateManager.RemoveListener(GameStateEvent.GameStarted, StartSearching, false);
        gameStateManager.RemoveListener(GameStateEvent.GameResumed, ResumeSearching, false);
        gameStateManager.RemoveListener(GameStateEvent.GamePaused, PauseSearch, false);
        gameStateManager.RemoveListener(GameStateEvent.GameOver, OnGameEnd, false);
    }
}
