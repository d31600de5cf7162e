/*
 * The look of one currency, normal and small sprites plus text and background colours, gathered in
 * a list that Currency searches by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Core.Dough
{
    [Serializable]
    public class CurrencyDefinition
    {
        public enum SpriteSize
        {
            Normal,
            Small
        }

        public CurrencyID ID;
        public Sprite Sprite;
        public Sprite SmallSprite;
        public Color TextColor = Color.white;
        public Color BackgroundColor = Color.white;

        /// <summary>
        /// Any size other than Small gets the normal Sprite; either may be null.
        /// </summary>
        public Sprite GetSprite(SpriteSize size)
        {
            return size == SpriteSize.Small ? SmallSprite : Sprite;
        }
    }

    [Serializable]
    public class CurrencyDefinitions
    {
        public List<CurrencyDefinition> List = new List<CurrencyDefinition>();
    }
}
