/*
 * Turns a JSON array of purchase entries into a PurchaseResponse through Unity's JsonUtility.
 */
using UnityEngine;
using System;
using System.Text;
//JSON COEXAMPLE
//{"Purchases":[
//  {"uid":"top_pot_01","qty":15,"stock":2},
//  {"uid":"top_pot_01","qty":15,"stock":3},
//  {"uid":"top_pot_02","qty":15,"stock":4}
//]}

namespace Assets.Scripts.WebGL
{
	[Serializable]
	internal class PurchaseResponse {		
		public Purchase[] Purchases;

		public PurchaseResponse()
		{
		}

		public static PurchaseResponse CreateFromJSON(string jsonString)
		{
			StringBuilder sb = new StringBuilder(200);
			// JsonUtility cannot read a top-level array, so the input is wrapped as the Purchases
			// field of an object.
			sb.Append("{\"Purchases\":");
			sb.Append(jsonString);
			sb.Append('}');
			if(string.IsNullOrEmpty(jsonString))
			{
				return null;
			}
			// Input shorter than four characters, such as the empty array "[]", returns null
			// rather than an empty response.
			if(jsonString.Length < 4)
			{
				return null;
			}
			return JsonUtility.FromJson<PurchaseResponse>(sb.ToString ());

		}
	}


	[Serializable]
	internal class Purchase {
		public string uid;
		public int qty;
		public int stock;
	}
}
