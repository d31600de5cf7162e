/*
 * Copies the source league's chest probability array into every other target league, and on first
 * add fills the targets with the seasons of the first MultiplayerLeaguesManager found.
 */
using System.Linq;
using Assets.ExternalAssets.DorlaVia.CampaignSystem.MultiplayerSystem;
using UnityEngine;

public class HelperCopyRanomChestDefinitionsToSeasons : MonoBehaviour
{
    public MultiplayerLeague Source;

    public MultiplayerLeague[] Targets;

    [ContextMenu("CopyRandomChestDefinitionsFromSourceToTargets")]
    public void Copy()
    {
        // Does nothing without a source or with an empty target list.
        if (Source == null || Targets == null || Targets.Length < 1) return;
        foreach (var target in Targets)
            if (target != Source)
                target.RandomChestDefinition.Chests = (Assets.Scripts.Objects.Chests.ChestProbability[]) Source.RandomChestDefinition.Chests.Clone();
    }

    private void Reset()
    {
        var source = FindObjectOfType<MultiplayerLeaguesManager>();
        if (source != null)
            Targets = ((System.Collections.IEnumerable) source.Seasons).Cast<MultiplayerLeague>().ToArray();
    }
}
