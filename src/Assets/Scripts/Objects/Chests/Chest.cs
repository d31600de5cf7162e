/*
 * A ScriptableObject chest definition that extends MultiReward with the chest's primary and
 * secondary IDs, closed and opened icons, a name term, an unlock time and display colours.
 */
using Assets.Scripts.Data.ConditionalReward;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;

namespace Assets.Scripts.Objects.Chests
{
    [CreateAssetMenu(fileName = "MultiCurrency", menuName = "DorlaVia/Currency/Chest")]
    public class Chest : MultiReward
    {
        public ChestID ChestID;
        public ChestSecondaryID SecondaryID;
        public Sprite ChestClosedIcon;
        public Sprite ChestOpenedIcon;

        public I2ColoredTermSelector NameTerm;
        public int UnlockSeconds = 10;

        public Color BackgroundColor = Color.white;
        public Color RibbonColor = Color.white;

    }
}
