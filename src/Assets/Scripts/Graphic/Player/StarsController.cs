/*
 * Shows the first starsVisible objects in Stars and hides the rest; for example, with five stars
 * and starsVisible 3, indices 0 to 2 are shown and 3 and 4 are hidden, while 0 or less hides all
 * of them.
 */
using System;
using UnityEngine;
using Random = System.Random;

namespace Assets.Scripts.Graphic.Player
{
    public class StarsController : MonoBehaviour
    {
        public GameObject[] Stars;

        public void SetVisibleStars(int starsVisible)
        {
            for (int i = 0; i < Stars.Length; i++)
            {
                Stars[i].SetActive(i < starsVisible);
            }
        }
    }
}
