/*
 * Holds the scene references for one card tile on top of SingleButtonViewBehaviour: its artwork,
 * texts, state markers, action buttons and progress bar. It has no logic of its own; other scripts
 * read and set these fields.
 */
using Assets.ExternalAssets.DorlaVia.View;
using Assets.Scripts.Graphic.LeveledCards.Player;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Graphic.LeveledCards
{    
	public class CardView : SingleButtonViewBehaviour 
	{
        public RectTransform RootTransform;
        public GameObject Selector;

        public Image CardBackground;
        public PlayerAvatarController AvatarController;

        public Text QualityText;

        public GameObject LevelTextGO;
        public Text LevelNumText;
        public Text LevelLabelText;

        public GameObject RibbonNew;

        public Image ClassImage;
        public Image ShadowImage;
        public Image InTeamImage;

        public GameObject LockGO;
        public GameObject NotFoundGO;

        public Text OpenFromCmp;

        public Animator RarityAnimator;


        /// <summary>
        /// Space(5) only adds a five-pixel gap before the button group in the Inspector.
        /// </summary>
        [Space(5)]
        public GameObject ButtonsRoot;
                
        public Button InfoButton;
        public Button UpgradeButton;
        public Button UseButton;
        public Button RemoveButton;

        public CardProgressBar ProgressBar;
        
    }
}
