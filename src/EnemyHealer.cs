/*
 * Draws a button that broadcasts amountToHeal on the assigned channel's ProvideHeal event,
 * reaching every Enemy subscribed to that same channel.
 */
using UnityEngine;

public class EnemyHealer : MonoBehaviour
{
    public DragAndDropEnemyAIManager channel; //Enemy heal event will be broadcast on this channel
    public int amountToHeal = 5; //whatever it says on the can - or what ever you want it to say
    /// <summary>
    /// Set once at creation from the screen size at that moment, so the button does not follow
    /// later resizes.
    /// </summary>
    private Rect healRect = new Rect(Screen.width / 2 - 60, Screen.height / 2, 200, 40);
    private string healText = "Press H to heal (look at console)";

    void OnGUI()
    {
        //show a gui button to heal
        if (GUI.Button(healRect, healText))
        {
            //EnemyAIEvent.ProvideHeal is the id of the event the receiver is subscribed to
            channel.enemyAIManager.Broadcast<int>(EnemyAIEvent.ProvideHeal, amountToHeal);
        }
    }
}
