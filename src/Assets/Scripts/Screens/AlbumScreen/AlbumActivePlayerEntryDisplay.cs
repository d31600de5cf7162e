/*
 * One row of the album's active-player table: it stores a level and a running slot total and
 * writes both to its labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace  Assets.Scripts.Screens.AlbumScreen
{
	public class AlbumActivePlayerEntryDisplay : MonoBehaviour
	{
		public Text LevelText;
		public Text ActivePlayersText;
        public int Level;
        public int ActivePlayer;
		
		public void SetLevelAndActive(int level, int activePlayer)
		{
			// If either label is missing, the row hides itself and keeps its previous Level and
			// ActivePlayer, which the next row still reads for its total.
			if (!this.LevelText || !this.ActivePlayersText)
			{
				gameObject.SetActive(false);
				return;
			}

            Level = level;
            ActivePlayer = activePlayer;

			LevelText.text = level.ToString();
			ActivePlayersText.text = activePlayer.ToString();
		}
	}
}
