/*
 * Facebook connection stages, from Uninitialized (0) through LoggedIn (4).
 */
using UnityEngine;

namespace Assets.Scripts.Mobile.Facebook
{
    public enum FacebookState : int
    {
        Uninitialized = 0,
        Initializing = 1,
        Initialized = 2,
        LoggingIn = 3,
        LoggedIn = 4
    }
}
