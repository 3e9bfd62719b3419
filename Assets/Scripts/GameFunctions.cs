/*
 * Shared settings object that other scripts such as Social read for store ids, links and the game
 * name. Start keeps it alive across scene loads and, when androidSameAsAbove is set, copies
 * bundleIdentifier into androidID. Static price strings start as "GET IT" and are copied into the
 * purchase and yacht labels by setPriceLabels. resetPlayerPrefs wipes saved data but keeps a fixed
 * set of integer keys, and the registerFlurry methods send Unity Analytics custom events.
 */
using UnityEngine;
using UnityEngine.Analytics;

[System.Serializable]
public class GameFunctions:MonoBehaviour
{
	public string bundleIdentifier;
	public bool androidSameAsAbove;
	public string androidID;
	public string iTunesID;
	public string gameName;
	public string bitlyAndroid;
	public string bitlyIOS;
	public bool isAmasonStore;
	
	//Purchse Prices
	[System.NonSerialized]
	public static string price2Hints = "GET IT";
	[System.NonSerialized]
	public static string price5Hints = "GET IT";
	[System.NonSerialized]
	public static string priceYacht = "GET IT";
	[System.NonSerialized]
	public static string priceYachtPromo = "GET IT";

	
	public GameFunctions(){
		bundleIdentifier  = string.Empty;
		androidSameAsAbove = true;
		androidID  = string.Empty;
		iTunesID = string.Empty;
		gameName = string.Empty;
		bitlyAndroid = string.Empty;
		bitlyIOS = string.Empty;
	}

	public void Start(){
		DontDestroyOnLoad(gameObject);
		
		// This copy happens in Start, so anything that reads androidID before Start runs sees the
		// inspector value instead.
		if (androidSameAsAbove == true)
			androidID = bundleIdentifier;
	}
	
	public void setPriceLabels(){
		GameObject go;
		
		go = GameObject.Find("Panel-Purchase/Button-2Hints/Price/Label-Price");
		

		if (go != null)
		go.GetComponent<UILabel>().text = removeLineBreak(price2Hints);
		
		go = GameObject.Find("Panel-Purchase/Button-5Hints/Price/Label-Price");
		
		if (go != null)
			go.GetComponent<UILabel>().text = removeLineBreak(price5Hints);
			
		go = GameObject.Find("Panel-MainMenuYachtAds");
		
		if (go != null){
		
			UILabel yachtLabel = go.GetComponent<YachtAd>().yachtPrice;
			
			yachtLabel.text = removeLineBreak(priceYacht);
			
			yachtLabel = go.GetComponent<YachtAd>().promoPrice;
			yachtLabel.text = removeLineBreak(priceYachtPromo);
			

				
		}	
	}
	
	/// <summary>
	/// Rebuilds the string one character at a time and swaps code 160, the non-breaking space, for
	/// an ordinary space. All other characters, real line breaks included, pass through unchanged,
	/// and empty input returns empty.
	/// </summary>
	public string removeLineBreak(string priceItem)
	{
		int i;
		string origText = priceItem;
		int val = 0;
		
		priceItem = string.Empty;
		
		for (i=0; i < origText.Length ; i++){
	    	val = origText[i];
	    	if (val == 160)
	    		priceItem = priceItem + " ";
	    	else
	    		priceItem = priceItem + origText[i];
    	}
    	
    	return priceItem;
	}
	
	public void rateButtonPressed(){
		Application.OpenURL("market://details?id=" + androidID);
	}

	/// <summary>
	/// Reads eight keys into locals, using -1 to mean absent, then deletes every preference and
	/// writes back only values above -1. So boot = 3 survives, but a key saved as -2 is dropped
	/// along with everything else.
	/// </summary>
	public void resetPlayerPrefs(){

		int notifyGift = -1;
		int boot = -1;
		int gamenewsshow = -1;
		int h = -1;
		
		int showInstructions = -1;
		int socialPostCount = -1;
		int AdCDownloadStop = -1;
		int mEnable_AdC = -1;
		
		if (PlayerPrefs.HasKey("showInstructions"))
			showInstructions = PlayerPrefs.GetInt("showInstructions");
		if (PlayerPrefs.HasKey("socialPostCount"))
			socialPostCount = PlayerPrefs.GetInt("socialPostCount");
		if (PlayerPrefs.HasKey("AdCDownloadStop"))
			AdCDownloadStop = PlayerPrefs.GetInt("AdCDownloadStop");
		if (PlayerPrefs.HasKey("mEnable_AdC"))
			mEnable_AdC = PlayerPrefs.GetInt("mEnable_AdC");
	
	
		if (PlayerPrefs.HasKey("NotifyGift"))
			notifyGift = PlayerPrefs.GetInt("NotifyGift");
			
		if (PlayerPrefs.HasKey("boot"))
			boot = PlayerPrefs.GetInt("boot");
			
		if (PlayerPrefs.HasKey("gamenewsshow"))
			gamenewsshow = PlayerPrefs.GetInt("gamenewsshow");

		if (PlayerPrefs.HasKey("h"))
			h = PlayerPrefs.GetInt("h");
		
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		
				
		if (showInstructions > -1)
			PlayerPrefs.SetInt("showInstructions",showInstructions);
		if (socialPostCount > -1)
			PlayerPrefs.SetInt("socialPostCount",socialPostCount);
		if (AdCDownloadStop > -1)
			PlayerPrefs.SetInt("AdCDownloadStop",AdCDownloadStop);
		if (mEnable_AdC > -1)
			PlayerPrefs.SetInt("mEnable_AdC",mEnable_AdC);		
				
		if (notifyGift > -1)
			PlayerPrefs.SetInt("NotifyGift",notifyGift);
				
		if (boot > -1)
			PlayerPrefs.SetInt("boot",boot);
						
		if (gamenewsshow > -1)
			PlayerPrefs.SetInt("gamenewsshow",gamenewsshow);
		
		if (h > -1)
			PlayerPrefs.SetInt("h",h);
		

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Maps a level to an event name: 0 gives "TutorialComplete", 99 gives "PrisonComplete", and
	/// any other value, e.g. 7, gives "LevelComplete_7".
	/// </summary>
	public void registerFlurry(int lvl){
		string eventStr = "LevelComplete_" + lvl;
		if (lvl == 0)
			eventStr = "TutorialComplete";
			
		if (lvl == 99)
			eventStr = "PrisonComplete";

		Analytics.CustomEvent(eventStr);

	}
	
	public void registerFlurryNormal(string eventName){
	
		Analytics.CustomEvent(eventName);
		
	}

}
