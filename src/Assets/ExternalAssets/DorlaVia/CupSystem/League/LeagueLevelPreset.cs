/*
 * ScriptableObject asset holding one league level's opponent tuning (scale, quality, level, AI
 * preset), its graphic and power-up presets, power-up and shield limits, and a list of level
 * object IDs.
 */
using System.Collections.Generic;
using Assets.Scripts.Objects.LevelObjects;
using Assets.Scripts.Objects.Player;
using Assets.Scripts.Screens.LevelScreen;
using Assets.Scripts.SoccerMatchManager;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.League
{
    public class LeagueLevelPreset : ScriptableObject
    {
        public float OpponentScale;
        public LevelGraphicPreset GraphicPreset;
        public PowerUpPreset PowerUpPreset;
        public int OpponentQuality;
        public int OpponentLevel;
        public int MaxPowerUps;
        public int BaseShields;
        public AIPreset AIPreset;
        public List<LevelObjectID> LevelObjects;
    }
}
