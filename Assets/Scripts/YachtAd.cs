/*
 * Runs the yacht advert and its purchase flow: a small main-menu banner opens a large advert
 * scaled in with iTween, which has buy, restore and close buttons. Ownership is stored in
 * ObscuredPrefs under "size" as the screen's pixel count plus 1000, and every check recomputes
 * width times height and compares with it. iTween callbacks link the steps: showBigAd leads to
 * endShowBigAd, and closeBigAd leads to endCloseBigAd, which returns to the banner or, after
 * prisonGameOver, to the game-over screen. Purchases are requested by SendMessage to Hints.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

[System.Serializable]
public class YachtAd:MonoBehaviour
{
	public GameObject yachtBigAd;
	public GameObject yachtBigAdNoClick;
	public GameObject yachtMMAd;
	public UILabel yachtPrice;
	public GameObject restorePurchasesBtn;
	public GameObject closeButton;
	public GameObject playButton;
	public GameObject promoMM;
	public GameObject promoBig;
	public GameObject promoPriceGO;
	public UILabel promoPrice;
	/// <summary>
	/// Set only in showBigAd from the promo label. prisonGameOver leaves it alone, so getIt on that
	/// path uses the value from the last showBigAd call, or false if there was none.
	/// </summary>
	private bool promoActive;
	private bool lockMMClick = false;
	private GameObject GameNewsIcon;
	private GameObject fingerGestures;
	/// <summary>
	/// Once set, closing the advert leads to the game-over screen instead of the banner; nothing in
	/// this class clears it.
	/// </summary>
	private bool prisonGameOverActive = false;
	private bool tryingToPurchaseYacht = false;

	  
	public void Start(){
		//Have we got it?
		int screenSize = Screen.width * Screen.height;
		int initialSize = screenSize;
		
		Vector3 mmAdPos = yachtMMAd.transform.localPosition;
		mmAdPos.y = -220;
		yachtMMAd.transform.localPosition = mmAdPos;
		
		// On first run the plain pixel count is stored, so the game reads as not purchased. For
		// example, 1920x1080 stores 2073600, while a purchase would store 2074600.
		if (ObscuredPrefs.HasKey("size")){
			screenSize = ObscuredPrefs.GetInt("size");
		}
		
		else{
			ObscuredPrefs.SetInt("size", screenSize);
			ObscuredPrefs.Save();
		}
		fingerGestures = GameObject.Find("FingerGestures");

		float sw = Screen.width;
		float sh = Screen.height;

		// For aspect ratios under 1.4, e.g. 1024x768 at about 1.33, the close button moves to x =
		// 390.
		if ((sw/sh) < 1.4f){
				Vector3 pos = closeButton.transform.localPosition;
				pos.x = 390;
				closeButton.transform.localPosition = pos;
		}


		//Check if player has purchased Yacht
		if (screenSize == (initialSize + 1000))
			playButton.SetActive(true);
		else
			playButton.SetActive(false);
	}


	public void showBigAd(){
		int screenSize = ObscuredPrefs.GetInt("size");
		int initialSize = Screen.height * Screen.width;

		if (screenSize == (initialSize + 1000))
			loadYacht();

		else {
			if (!lockMMClick){

				fingerGestures.SetActive(false);
				lockMMClick = true;
				yachtMMAd.SetActive(false);
				yachtBigAdNoClick.SetActive(false);
				yachtBigAd.SetActive(true);
				yachtBigAd.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				iTween.ScaleTo (yachtBigAd, new Hashtable { {"scale", Vector3.one}, {"time", 0.6f},
	   	    	 {"islocal", true}, {"easetype", "easeOutBack"}, {"oncompletetarget", gameObject}, {"oncomplete", "endShowBigAd"} });
				

				GameNewsIcon = GameObject.Find("GameNewsIcon");
				
				if (GameNewsIcon != null)
					GameNewsIcon.GetComponent<UIWidget>().alpha = 0;
				
				
				//Set promo price var here and label if it's loaded
				if (promoPrice.text == "???" || promoPrice.text == "GET IT"){
					promoActive = false;
					promoPriceGO.SetActive(false);

				}
				else {
					promoActive = true;
					promoPriceGO.SetActive(true);
					
				}


					
					
			}
		}
		
		// Runs on both branches, so the AdController's timed-ads timer resets even when the yacht
		// loads.
		GameObject.Find("AdController").SendMessage("resetTimedAdsTimer");
	}

	public void loadYacht(){
		hideMMAd();
		Object.Destroy(GameObject.Find("UIRoot"));

			SceneManager.LoadScene("MainAssetBundleLoader");
	}

	public void endShowBigAd(){
		yachtBigAdNoClick.SetActive(true);
	}
	
	public void closeBigAd(){

		
		yachtBigAdNoClick.SetActive(false);
		iTween.ScaleTo (yachtBigAd, new Hashtable { {"scale", new Vector3(0.1f,0.1f,0.1f)}, {"time", 0.3f},
	   	    	 {"islocal", true}, {"easetype", "easeInQuad"}, {"oncompletetarget", gameObject}, {"oncomplete", "endCloseBigAd"} }
	   );
		

		

	}
	/// <summary>
	/// Called by iTween when the close animation ends. It restores the banner, the news icon alpha
	/// and the finger gestures that showBigAd hid, unless the advert was opened by prisonGameOver.
	/// </summary>
	public void endCloseBigAd(){
		yachtBigAd.SetActive(false);
		
		if (prisonGameOverActive){
			showOtherGamesGameOverScreen();
		}
		else{
			showMMAd();
			if (GameNewsIcon != null)
				GameNewsIcon.GetComponent<UIWidget>().alpha = 1;
		
			fingerGestures.SetActive(true);
		}
		
	}

	/// <summary>
	/// On the game-over path the advert stays open here; otherwise it closes as soon as the request
	/// is sent. Both paths then show a short "Contacting store" message.
	/// </summary>
	public void getIt(){
		string key;
			
		if (prisonGameOverActive){
			key = "com.dormeza.escape.yacht";
			if (promoActive)
				key = "com.dormeza.escape.yachtpromo";
			
			GameObject.Find("Hints").SendMessage("BuyProductID",key);
		}
		else{
			if (promoActive)
				GameObject.Find("Hints").SendMessage("BuyProductID","com.dormeza.escape.yachtpromo");
			else
				GameObject.Find("Hints").SendMessage("BuyProductID","com.dormeza.escape.yacht");
			
			closeBigAd();
		}
	
	
		Hashtable parmsA = new Hashtable { {"Info", "Contacting store, please hold on..."}, {"Placement", "Bottom"}, {"Duration", 0.8f} };
		GameObject.Find("Panel-QuickMessage").SendMessage("open",parmsA);
		
	}

	public void showMMAd(){
	
	
		lockMMClick = false;

		Vector3 mmAdPos = yachtMMAd.transform.localPosition;
		mmAdPos.y = -220;
		yachtMMAd.transform.localPosition = mmAdPos;
		
		yachtMMAd.SetActive(true);
		iTween.MoveTo (yachtMMAd, new Hashtable { {"y", -18}, {"time", 0.7f}, {"islocal", true}, {"easetype", "easeOutCubic"} });

	
	}

	public void hideMMAd(){
		yachtMMAd.SetActive(false);
	}

	
	/// <summary>
	/// Stores the current pixel count plus 1000, the value every ownership check compares against.
	/// </summary>
	public void yachtPurchased(){
		int screenSize = Screen.width * Screen.height;
		ObscuredPrefs.SetInt("size", screenSize + 1000);
		ObscuredPrefs.Save();
		playButton.SetActive(true);
	}

	
	public void restorePurchase(){
		closeBigAd();
		Hashtable parmsA = new Hashtable { {"Info", "Contacting store, please hold on..."}, {"Placement", "Top"}, {"Duration", 0.8f} };
		GameObject.Find("Panel-QuickMessage").SendMessage("open",parmsA);
	}
	
	public void prisonGameOver(){
	

		int screenSize = ObscuredPrefs.GetInt("size");
		int initialSize = Screen.height * Screen.width;
		
		if (screenSize == (initialSize + 1000)) //purchased
			GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
	
		else {
							
				prisonGameOverActive = true;
	
				yachtBigAdNoClick.SetActive(false);
				yachtBigAd.SetActive(true);
				yachtBigAd.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				iTween.ScaleTo (yachtBigAd, new Hashtable { {"scale", Vector3.one}, {"time", 0.6f},
	   	    	 {"islocal", true}, {"easetype", "easeOutBack"}, {"oncompletetarget", gameObject}, {"oncomplete", "endShowBigAd"} });
					
		}
	
	}
	
	
	/// <summary>
	/// On success this marks the yacht owned and reloads scene 0 after half a second. On failure it
	/// calls the game-over screen directly only outside the prison path, since endCloseBigAd
	/// already does so there.
	/// </summary>
	public IEnumerator iosPurchaseYachtGameOver(bool success)
	{
		closeBigAd();
		if (success )
	   {
			yachtPurchased();
			yield return new WaitForSeconds(0.5f);
			SceneManager.LoadScene(0);
		}
		else if (!prisonGameOverActive)
			showOtherGamesGameOverScreen();
	}
	
	public void showOtherGamesGameOverScreen(){
		//Purchase failed/cancelled
		int screenSize = ObscuredPrefs.GetInt("size");
		int initialSize = Screen.height * Screen.width;
		
		if (screenSize == (initialSize + 1000)) //purchased
			SceneManager.LoadScene(0);

		else {
			GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
		}
	}


}
