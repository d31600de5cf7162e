using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Meta;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using DG.Tweening;
using I2.Loc;
using UI.Modals;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Menu.MainMenu;
using Core.Tycoon.Rewards;
using DorlaVia.WebGL;
using Core.AssetManagement;

namespace Assets.Scripts.Windows
{
	public class SpecialOfferWindowControllerMiniPlay : PuppetBaseWindowController
	{
		public OfferItem Item1;
		public OfferItem Item2;

		public Localize Title;
		public Text TimeText;
		public Text PercentualDiscount;
		public Button CloseButton;
		public Button PurchaseButton;
		public MiniPlayPurchasing PurchaseIAPButton;

		public I2TermSelector StarterPackTerm;
		public I2TermSelector SpecialOfferTerm;

		public static string SpecialOfferEventID = "SpecialOffer";

		public void PurchaseCompleted(string productID){
		}

		public void PurchaseFailed(string productID, string errorMessage){
		}

		protected internal override void PrepareToOpenWindow(object context){
			throw new System.Exception ("should not open when miniplay purchasing is not supported");
		}
	}
}
