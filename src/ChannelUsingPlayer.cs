/*
 * Removes the player when its channel's game ends. Awake waits for an OpenChannel announcement.
 * The first one with a matching channelID and a GameStateEvent manager ends that wait and
 * subscribes OnGameEnd to GameOver, and OnDisable removes that subscription.
 */
using UnityEngine;
using Events;

/// <summary>
/// This script manages the game stuff for the player
/// </summary>
public class ChannelUsingPlayer : MonoBehaviour
{
    private EventManager<GameStateEvent> channelManager; //EventManager we subscribe to

    #region SUBSCRIBING

    public int channelID = 1; //channelID for this gameObject

    void Awake()
    {
        EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().AddListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened);
    }

    /// <summary>
    /// Called from the joined channel's GameOver broadcast. Unity calls OnDisable during
    /// destruction, which drops the subscription.
    /// </summary>
    void OnGameEnd()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// When a channel with this object's channelID is opened, stops waiting for channels and listens for the game over event of that channel.
    /// </summary>
    void OnChannelOpened(OpenChannelEventArgs e)
    {
        EventManager<GameStateEvent> manager = e.ChannelManager as EventManager<GameStateEvent>;
        if (manager != null && e.ChannelID == channelID)//Only react to the channel with our channelID
        {
            EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().RemoveListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened, false);
            // Only GameOver is subscribed, so pausing or resuming on this channel leaves the
            // player untouched.
            manager.AddListener(GameStateEvent.GameOver, OnGameEnd);
            channelManager = manager;
        }
    }
    #endregion

    /// <summary>
    /// Remember to unsubscribe in OnDisable
    /// </summary>
    //---tidying up------
    void OnDestroy()
    {
        EventManagerRepository.Instance.GetSingleInstanceEventManager<OpenChannelEvent>().RemoveListener<OpenChannelEventArgs>(OpenChannelEvent.OpenChannel, OnChannelOpened, false);
    }

    void OnDisable()
    {
        if (channelManager != null)
        {
            channelManager.RemoveListener(GameStateEvent.GameOver, OnGameEnd, false);
            // Nulling the reference keeps a repeated OnDisable from removing the listener again.
            channelManager = null;
        }
    }
    //--------------------
}
