/*
 * Logs analytics events to Fabric Answers: page and level events, purchases priced from
 * Purchaser's product metadata, and named custom events, with custom attributes held in one shared
 * static dictionary.
 */
using UnityEngine;
using AudienceNetwork;

using System.Collections.Generic;
using Facebook.Unity;
using Fabric.Answers;
using UnityEngine.Purchasing;



public class CrashlyticsHandler : MonoBehaviour {

	static Dictionary<string, object> customAttributes = new Dictionary<string, object>();


	public static void  TrackEvent(ReachedPage page , int levelNum){


		// Cleared on every call, so only the Menu case sends an attribute.
		customAttributes.Clear();
		switch (page) {
		case ReachedPage.Menu:
			customAttributes.Add("reached",true);
			Answers.LogCustom ( page.ToString(), customAttributes);
			break;
		case ReachedPage.InGame:
			Answers.LogCustom ("Level_"+levelNum+"InGame", null);
			break;
		case ReachedPage.LevelComplete:
			// For level 3 the event name is "Level_3_Complete".
			Answers.LogCustom ("Level_"+levelNum+"_Complete", null);
			break;
		case ReachedPage.LevelFail:
			Answers.LogCustom ("Level_"+levelNum+"_Fail", null);
			break;

		default:
			break;
		}

	}


	public static void TrackPurchaseEvent (string productId) {

		// Unknown product IDs log nothing.
		if ( Purchaser.Instance.productsDict.ContainsKey(productId) ) {
			Answers.LogPurchase (	
				Purchaser.Instance.productsDict[productId].metadata.localizedPrice, 
				Purchaser.Instance.productsDict[productId].metadata.isoCurrencyCode, 
				true,
				null,
				null,
				productId,
				null
			);
		}
	}


	public static void TrackFreeGamesEvent (string freegamesname) {

		// Sends whatever the last TrackEvent left in the dictionary: reached=true after Menu,
		// otherwise empty.
		Answers.LogCustom ( freegamesname, customAttributes);
	}

}
