/*
 * A Unity asset, created from the editor's asset menu, that pairs an ID and SpecialID with a
 * three-level conditional reward tree.
 */
using UnityEngine;

namespace Assets.Scripts.Data.ConditionalReward
{
    [CreateAssetMenu(fileName = "MultiReward", menuName = "DorlaVia/Currency/Multi Reward")]
    public class MultiReward : ScriptableObject
    {
        public string ID;
        public string SpecialID;
        
        public ConditionalRewardLevel3 ConditionalReward;
    }
}
