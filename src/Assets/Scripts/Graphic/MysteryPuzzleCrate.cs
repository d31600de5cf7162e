using UnityEngine;

namespace Assets.Scripts.Graphic
{
    /// <summary>
    /// The mystery box's puzzle: DrawPuzzles shows the first PuzzlesUnlocked pieces and hides the rest.
    /// </summary>
    public class MysteryPuzzleCrate : MonoBehaviour
    {
        public GameObject[] Puzzles;

        public int PuzzlesUnlocked { get; set; }

        public void DrawPuzzles()
        {
            for (int i = 0; i < Puzzles.Length; i++)
            {
                Puzzles[i].SetActive(i < PuzzlesUnlocked);
            }
        }
    }
}
