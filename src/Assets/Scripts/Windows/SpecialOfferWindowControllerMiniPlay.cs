/*
 * Defines a special-offer window with two offer items, a title, time and discount texts, and close
 * and purchase buttons. The purchase callbacks here take a product ID and do nothing.
 */
using Assets.Scripts.Core.Dough;
using Assets.Scripts.Data;
using Assets.Scripts.Graphic.Offers;
using Assets.Scripts.Utils.I2Utils;
using Assets.Scripts.Windows.Extensions;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using DorlaVia.WebGL;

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

		/// <summary>
		/// Opening this window always throws, so it cannot be shown through the normal open path.
		/// </summary>
		protected internal override void PrepareToOpenWindow(object context){
			throw new System.Exception ("should not open when miniplay purchasing is not supported");
		}
	}
}
