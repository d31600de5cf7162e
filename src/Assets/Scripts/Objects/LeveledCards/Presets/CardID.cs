/*
 * Numbers every card; only Undefined is explicit, so the rest count on from 1 in declaration order
 * across three comment-labelled blocks of ten.
 */
using UnityEngine;

namespace Assets.Scripts.Objects.LeveledCards.Presets
{
    /// <summary>
    /// Unique CardID for all the cards
    /// </summary>
    public enum CardID : int
    {
        /// <summary>
        /// Punk is 1, Welder 11, Skeleton 21 and Fatgirl 30, so inserting a card shifts the value
        /// of every card after it.
        /// </summary>
        Undefined = 0,  //default state

        //Attack
        Punk,
        Mason,
        Blonde,
        Ian,
        Hipster,
        Violet,
        Clown,
        Bluehair,
        Dreadlocks,
        HarryHelmet,

        //Tank
        Welder,
        Biker,
        Gasmask,
        PlagueDoctor,
        MrCube,
        Medic,
        Monocle,
        Pumpkin,
        Robot,
        Scientist,

        //Assassin
        Skeleton,
        Unicorn,
        Firefighter,
        Pirategirl,
        Shaman,
        Marine,
        Snowman,
        Boxer,
        Ninjagirl,
        Fatgirl
    }
}
