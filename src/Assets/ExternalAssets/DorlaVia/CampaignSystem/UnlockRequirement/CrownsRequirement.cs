/*
 * Serializable requirement type that declares no fields or behavior.
 */
using System;

namespace Assets.ExternalAssets.DorlaVia.CampaignSystem.UnlockRequirement
{
    [Serializable]
    public class CrownsRequirement
    {
    }
}
