/*
 * Numbers each screen; Undefined is 7, not 0, so an unset ScreenID has the default value 0, which
 * is Menu.
 */
using UnityEngine;

namespace Assets.Scripts.Core.View.Screen
{
    /// <summary>
    /// Screen unique IDs
    /// </summary>
    public enum ScreenID : int
    {
        Menu = 0,
        Level = 1,        
        Multiplayer = 2,
        Album = 3,
        Stadium = 4,
        Rewards = 5,
        Tournament = 6,
        Undefined = 7,
        Campaign = 8
    }
}
