/*
 * Drives a searcher that joins a game state channel only once a channel with its channelID is
 * announced. Awake listens for OpenChannel on the repository's OpenChannelEvent manager.
 * OnChannelOpened then stops listening and keeps the matching manager, and EnterChannel subscribes
 * the four game state handlers. Until that happens channelManager is null, so trigger contact
 * broadcasts nothing, and ExitChannel undoes the subscriptions.
 */
using UnityEngine;
using Events;

/// <summary>
/// This script manages the enemy searcher when it has subscribed itself to the channel broadcast
/// </summary>
public class ChannelUsingEnemySearcher : MonoBehaviour
{
    public Animation searchAnimation;

    private EventManager<GameStateEvent> channelManager; //EventManager we subscribe to

    #region SUBSCRIBING

    public int channelID = 1; //channelID for this gameObject

    void Awake()
    {
        EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().AddListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened);
    }

    /// <summary>
    /// When a channel with this object's channelID is opened, stops waiting for channels and subscribes to the game state events of that channel.
    /// </summary>
    void OnChannelOpened(OpenChannelEventArgs e)
    {
        EventManager<GameStateEvent> manager = e.ChannelManager as EventManager<GameStateEvent>;
        // Both checks must pass: with channelID 1, an announcement for channel 2, or one for
        // channel 1 carrying a manager of another event type, leaves this object waiting.
        if (manager != null && e.ChannelID == channelID)//Only react to the channel with our channelID
        {
            // Unsubscribing here means a later announcement for the same ID cannot replace the
            // channel already joined.
            EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().RemoveListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened, false);
            channelManager = manager;
            EnterChannel();
        }
    }
    #endregion

    //-------MAIN LOGIC----------------

    void EnterChannel()
    {
        channelManager.AddListener(GameStateEvent.GameStarted, StartSearching);
        channelManager.AddListener(GameStateEvent.GameResumed, ResumeSearching);
        channelManager.AddListener(GameStateEvent.GamePaused, PauseSearch);
        channelManager.AddListener(GameStateEvent.GameOver, OnGameEnd);
    }

    void OnTriggerEnter()
    {
        if (channelManager != null)
            channelManager.Broadcast(GameStateEvent.PlayerFound);
    }

    void OnGameEnd()
    {
        // Stops the Animation on this object, which need not be the one in searchAnimation, then
        // destroys the object.
        GetComponent<Animation>().Stop();
        Destroy(gameObject);
    }

    void PauseSearch()
    {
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
    //---------------------------

    /// <summary>
    /// Remember to unsubscribe in OnDisable
    /// </summary>
    //---tidying up------
    void OnDisable()
    {
        ExitChannel();
    }

    void OnDestroy()
    {
        EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().RemoveListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened, false);
    }

    void ExitChannel()
    {
        if (channelManager != null)
        {
            channelManager.RemoveListener(GameStateEvent.GameStarted, StartSearching, false);
            channelManager.RemoveListener(GameStateEvent.GameResumed, ResumeSearching, false);
            channelManager.RemoveListener(GameStateEvent.GamePaused, PauseSearch, false);
            channelManager.RemoveListener(GameStateEvent.GameOver, OnGameEnd, false);
            // Clearing the reference makes a second OnDisable skip the removals and turns
            // OnTriggerEnter into a no-op.
            channelManager = null;
        }
    }
    //--------------------
}
