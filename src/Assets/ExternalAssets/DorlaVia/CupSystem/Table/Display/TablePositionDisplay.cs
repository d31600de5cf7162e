/*
 * Shows one row of the league standings: the team at a sorted table position, its goals scored and
 * received, its points and a background colour. OnEnable subscribes UpdateData to the table's
 * change signal and draws once, so every later dispatch redraws the row. OnDisable unsubscribes.
 * All data comes through GetTableSO, which a subclass can override to point at another table. Each
 * UI reference is optional, and null ones are skipped.
 */
using Assets.ExternalAssets.DorlaVia.CupSystem.Teams;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table.Display
{
	/// <summary>
	///     A display for the table in a given position
	/// </summary>
	public class TablePositionDisplay : MonoBehaviour
	{
		/// <summary>
		/// Zero-based index into the table's cached sorted teams and indices. 0 is the leader.
		/// </summary>
		public int Position;

		[Space]
		public Color BaseColor;

		public Color CurrentColor;
		public Color VictoryColor;
		public Color DefeatColor;
		/// <summary>
		/// Once the table has ended, rows whose Position is at most this value get VictoryColor.
		/// With the default 1, positions 0 and 1 count as winning rows.
		/// </summary>
		public int LastWinPosition = 1;
		public Image BackgroundImage;
		public Text ScoreText;
		public Text PointsText;
		public Image TeamImage;

		public GameObject TeamSelector;

		// ------------------------------------------------------------------------------------------------------------------------
		// PUBLIC METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		private void OnEnable()
		{
			// Subscribing before the first draw means any change dispatched later also reaches
			// this row.
			GetTableSO().OnChangeSignal.AddListener(OnTableChange);
			UpdateData();
		}

		private void OnDisable()
		{
			if (GetTableSO() != null)
			{
				GetTableSO().OnChangeSignal.RemoveListener(OnTableChange);
			}
		}

		/// <summary>
		///     Updates all graphic data.
		/// </summary>
		public void UpdateData()
		{
			// Null when the table is not initialized or Position is past the last team. The row
			// then shows placeholders instead of stats.
			string team = GetTableSO().GetTeamAtTablePosition(Position);
			if (team == null)
			{
				if (TeamSelector != null)
				{
					TeamSelector.gameObject.SetActive(false);
				}

				if (ScoreText != null)
				{
					ScoreText.text = "- : -";
				}

				if (PointsText != null)
				{
					PointsText.text = "-";
				}

				if (BackgroundImage != null)
				{
					BackgroundImage.color = BaseColor;
				}

				if (TeamImage != null)
				{
					// With no global default sprite the image is hidden rather than left showing a
					// previous team.
					if (TeamPresets.GlobalTeamDefinitions.DefaultSprite != null)
					{
						TeamImage.sprite = TeamPresets.GlobalTeamDefinitions.DefaultSprite;
						TeamImage.enabled = true;
					}
					else
					{
						TeamImage.enabled = false;
					}
				}

				return;
			}

			if (TeamImage != null)
			{
				// If no definition is found, the image keeps whatever sprite and enabled state it
				// already had.
				TeamDefinition teamDef = TeamPresets.GetTeamDefinition(team);
				if (teamDef != null)
				{
					TeamImage.sprite = teamDef.TeamSprite;
					TeamImage.enabled = true;
				}
			}

			bool isMyTeam = GetTableSO().PlayerTeam == team;
			if (TeamSelector != null)
			{
				TeamSelector.gameObject.SetActive(isMyTeam);
			}

			if (BackgroundImage != null)
			{
				// After the table ends, colour depends only on rank and no longer highlights the
				// player's team.
				if (GetTableSO().TableEnded)
				{
					BackgroundImage.color = Position <= LastWinPosition
						? VictoryColor
						: DefeatColor;
				}
				else
				{
					BackgroundImage.color = isMyTeam
						? CurrentColor
						: BaseColor;
				}
			}

			if (ScoreText != null)
			{
				// Both goal getters map Position through the sorted indices. For example, 3 scored
				// and 1 received shows "3 : 1".
				ScoreText.text = string.Format("{0} : {1}",
					GetTableSO().GetScoredGoalsAtPosition(Position),
					GetTableSO().GetReceivedGoalsAtPosition(Position));
			}

			if (PointsText != null)
			{
				// GetPoints also maps the position through the sorted indices, so the points
				// belong to the team shown in this row. The value is wins times 3 plus draws: 2
				// wins and 1 draw give 7.
				PointsText.text = GetTableSO().GetPoints(Position).ToString();
			}
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// PRIVATE/PROTECTED METHODS
		// ------------------------------------------------------------------------------------------------------------------------

		/// <summary>
		///     Gets the Table SO
		/// </summary>
		/// <returns>
		///     The Table SO
		/// </returns>
		protected virtual TableSO GetTableSO()
		{
			return GlobalData.TableData;
		}

		// ------------------------------------------------------------------------------------------------------------------------
		// EVENT HANDLING
		// ------------------------------------------------------------------------------------------------------------------------

		private void OnTableChange(TableSO table)
		{
			UpdateData();
		}
	}
}
