/*
 * Builds the share text once, half a second after start, from the GameFunctions object's game
 * name, store ids and optional short links. fbButton and twButton pass it by SendMessage to
 * handlers on the same GameObject. openNativeShare hands it with sharePic to the native share
 * utility and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;

[System.Serializable]
public class Social:MonoBehaviour
{

	public Texture2D sharePic;
	private string socialMessage;
	private GameObject gameFunctions;
	private string pathToImage;

	public IEnumerator Start(){

		//Make sure pic is set
		if (sharePic == null)
			Debug.LogError("No sharePic");

		// Until this wait ends, socialMessage and gameFunctions are still unset, so a share button
		// pressed earlier has no message to send.
		yield return new WaitForSeconds(0.5f);
		gameFunctions = GameObject.Find("GameFunctions");
		
		string androidLink = "https://play.google.com/store/apps/details?id=" + gameFunctions.GetComponent<GameFunctions>().androidID;
		string iosLink = "https://itunes.apple.com/app/id" + gameFunctions.GetComponent<GameFunctions>().iTunesID;
		
		// A non-empty short link replaces the full store URL for that platform.
		if (gameFunctions.GetComponent<GameFunctions>().bitlyAndroid != string.Empty)
			androidLink = gameFunctions.GetComponent<GameFunctions>().bitlyAndroid;
		
		if (gameFunctions.GetComponent<GameFunctions>().bitlyIOS != string.Empty)
			iosLink = gameFunctions.GetComponent<GameFunctions>().bitlyIOS;
			
		socialMessage =  "New Cool Game: '" + gameFunctions.GetComponent<GameFunctions>().gameName + "'" + " - iPhone/iPad: " + iosLink + " , Android: " + androidLink;
		
		// When isAmasonStore is set, this replaces the whole message and the iOS link is dropped.
		if (gameFunctions.GetComponent<GameFunctions>().isAmasonStore)
			socialMessage = "New Cool Game: '" + gameFunctions.GetComponent<GameFunctions>().gameName + "'" + " , " + "Amazon Store: https://www.amazon.com/gp/mas/dl/android?p=" + gameFunctions.GetComponent<GameFunctions>().androidID;

	}

	public void fbButton(){
		gameObject.SendMessage("doFacebook", socialMessage);	
	}

	public void twButton(){
		gameObject.SendMessage("doTwitter", socialMessage);	
	}

	public void openNativeShare(){
		UM_ShareUtility.ShareMedia ("Can you escape 3D", socialMessage, sharePic);
		Analytics.CustomEvent("Share-PressedShareButton");
	}
	public void rateButton(){
		Application.OpenURL("market://details?id=" + gameFunctions.GetComponent<GameFunctions>().androidID);
	}

	public void moreGames(){
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}
	
}
