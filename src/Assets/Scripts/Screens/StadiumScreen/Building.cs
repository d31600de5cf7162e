/*
 * A serializable pair of localization term selectors: a building's name and its info.
 */
using System;
using Assets.Scripts.Utils.I2Utils;

namespace Assets.Scripts.Screens.StadiumScreen
{
    [Serializable]
    public class Building
    {
        public I2TermSelector Name;
        public I2TermSelector Info;
    }
}
