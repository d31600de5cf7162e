/*
 * Runs the round lifecycle: a StartGameButton added in Start begins the game, a PlayerFound
 * broadcast ends it, and a new button offers a restart. All traffic goes through one
 * GameStateEvent manager fetched in Awake, and gameStarted gates the P key toggle so pausing only
 * works during a round.
 */
using System.Collections;
using UnityEngine;
using Events;

public class GameStateManager : MonoBehaviour, IGameStateManager
{
    public GameObject player, enemySearcher; //Prefabs to be instantiated later

    public EventManager<GameStateEvent> gameStateManager;

	private bool gamePaused = false; //Has the game been paused?
	private bool gameStarted = false; //Has the game started?

	private const bool DisplayGameOverText = true;
	private const bool DoNotDisplayGameOverText = false;

	void Awake()
	{
        gameStateManager = EventManagerRepository.Instance.GetSingleInstanceEventManager<GameStateEvent>();
    }

    void OnEnable()
    {
        gameStateManager.AddListener(GameStateEvent.PlayerFound, OnPlayerWasFound);
    }
	
	void Start()
	{
        gameObject.AddComponent<StartGameButton>().Initialize(this, DoNotDisplayGameOverText);
    }
	
	public void StartGameAndDestroyInitiator(UnityEngine.Component startGameInitiator)
	{
		Destroy(startGameInitiator); //Get rid of this

		// Instantiating before the broadcast lets the new objects run Awake and subscribe, so the
		// searcher receives GameStarted.
		Instantiate(player);
		Instantiate(enemySearcher);

        gameStateManager.Broadcast(GameStateEvent.GameStarted); //Send an event that the game has started

		gameStarted = true;
    }
	
	void OnPlayerWasFound()
    {
        gameStateManager.Broadcast(GameStateEvent.GameOver); //Alert listeners that game is over

        gameStarted = false;

		StartCoroutine(WaitAFrameAndDisplayGUI());
	}
	
	IEnumerator WaitAFrameAndDisplayGUI()
	{
		// Destroy calls made by GameOver listeners take effect at the end of the frame, so waiting
		// one frame adds the restart button after the player and searcher are gone.
		yield return null;
		gameObject.AddComponent<StartGameButton>().Initialize(this, DisplayGameOverText);
	}
	
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.P) && gameStarted)
		{									
			if (gamePaused)
			{
				gamePaused = false;
                gameStateManager.Broadcast(GameStateEvent.GameResumed);
			}
			else
			{
				gamePaused = true;
                gameStateManager.Broadcast(GameStateEvent.GamePaused);
			}
		}
	}
    void OnDisable()
    {
        gameStateManager.RemoveListener(GameStateEvent.PlayerFound, OnPlayerWasFound, false);
    }
}
