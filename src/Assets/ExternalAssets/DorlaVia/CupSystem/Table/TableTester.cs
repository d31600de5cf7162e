/*
 * Inspector buttons for driving the global table by hand. They create a four-team table with "ddd"
 * as the player and end it after 3 rounds, then save it, re-fetch it, record a player win or loss
 * with a max score of 8, and force a redraw by dispatching the change signal. Win, Loose and
 * UpdateGraphic use the TableSO field, so CreateTable or LoadTable must run first.
 */
using Assets.ExternalAssets.DorlaVia.EditorUtils.EditorAtributes;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CupSystem.Table
{
	public class TableTester : MonoBehaviour, IInspectable
	{
		public TableSO TableSO;

		[ShowAsButton]
		public void CreateTable()
		{
			TableSO = GlobalData.TableData;
			TableSO.InitializeTable(new[] { "aaa", "bbb", "ccc", "ddd" }, "ddd", 1, 3);
		}

		[ShowAsButton]
		public void SaveTable()
		{
			if (TableSO.Initialized)
			{
				GlobalData.TableDS.Save();
			}
		}

		[ShowAsButton]
		public void LoadTable()
		{
			TableSO = GlobalData.TableData;
		}

		[ShowAsButton]
		public void Win()
		{
			TableSO.CompleteCurrentMatchByWinning(8);
		}

		[ShowAsButton]
		public void Loose()
		{
			TableSO.CompleteCurrentMatchBySurrender(8);
		}

		[ShowAsButton]
		public void UpdateGraphic()
		{
			if (TableSO != null)
			{
				TableSO.OnChangeSignal.Dispatch(TableSO);
			}
		}
	}
}
