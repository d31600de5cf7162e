/*
 * Asset, created from the DorlaVia presets menu, holding two star requirements for a soccer match.
 */
using UnityEngine;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.SoccerSystem
{
	[CreateAssetMenu(fileName = "SoccerMatchStarsPreset", menuName = "DorlaVia/Presets/Soccer Match Stars Preset")]
	public class MatchStarsPreset : ScriptableObject
	{
		public StarRequirement Requrement1;
		public StarRequirement Requrement2;
	}
}
