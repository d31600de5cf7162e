/*
 * Data component for a tutorial animation prefab; TutorialAnimWindow reads only its icon and its
 * name and hint localization terms when it opens the prefab.
 */
using Assets.ExternalAssets.DorlaVia.CampaignSystem.IDs;
using Assets.Scripts.Utils.I2Utils;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace Assets.Scripts.Windows.Tutorial
{
    public class TutorialAnimSetup : MonoBehaviour
    {
        [Header("Appears at: ")]
        public SeasonIDs.ID SeasonID;
        public CampaignMatchIDs.ID MatchID;
        [Space(5)]
        public Sprite TutorialIcon;
        public I2TermSelector TutorialNameTerm;
        public I2TermSelector TutorialHintTerm;
        void Start()
        {
        
        }
    
        // Update is called once per frame
        void Update()
        {
        
        }
    }
}
