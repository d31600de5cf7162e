/*
 * Passed to both player controllers at match start; exposes OnHitPowerup and the last-touching
 * player.
 */
using System;
using Assets.Scripts.Objects.Player;
using UnityEngine;

namespace Assets.Scripts.SoccerMatchManager
{
    public class PowerUpManager : MonoBehaviour
    {
        public event Action OnHitPowerup;

        public PlayerController LastTouchPlayer { get; set; }
    }
}
