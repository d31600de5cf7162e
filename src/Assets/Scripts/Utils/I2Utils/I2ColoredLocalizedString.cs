/*
 * Serializable pair of a localized string and the colour to show it in.
 */
using System;
using I2.Loc;
using UnityEngine;

namespace Assets.Scripts.Utils.I2Utils
{
    [Serializable]
    public class I2ColoredLocalizedString
    {
        public LocalizedString LocalizedString;
        public Color Color;
    }
}
