/*
 * Subscribes a health handler to ProvideHeal on its assigned channel in Start, which runs after
 * the channel's Awake has created the manager.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public DragAndDropEnemyAIManager channel;

    private int currentHealth = 100;
    private int maxHealth = 200;

	// Use this for initialization
	void Start () 
    {
        //subscribe to the assigned channel
        channel.enemyAIManager.AddListener<int>(EnemyAIEvent.ProvideHeal, GetHealed);
	}

    void OnDestroy ()
    {
        //unsubscribe from the assigned channel
        if (channel != null)
            channel.enemyAIManager.RemoveListener<int>(EnemyAIEvent.ProvideHeal, GetHealed, false);
    }

    void GetHealed(int healAmount)
    {
        int healValue = currentHealth + healAmount;
        int previousHealth = currentHealth;
        // Caps health at maxHealth: at 198, a heal of 5 gives 203, which is stored as 200, and the
        // message reports 2.
        currentHealth = healValue > maxHealth ? currentHealth = maxHealth : currentHealth = healValue;
        print("I was healed by " + (currentHealth - previousHealth) + " points. Hooray!");
    }
}
