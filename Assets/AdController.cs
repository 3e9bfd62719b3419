/*
 * Reads an ad-placement configuration, shows interstitial or banner ads from several networks at
 * named game moments, and reports back when an ad finishes. Start runs once as a coroutine: it
 * picks the newest config among the built-in text, the copy saved in PlayerPrefs and a copy
 * fetched from a server, then parses each placement section into arrays of network codes and
 * weights. showAd is called by the game or by the timed check in Update; it counts calls per
 * placement and, when thresholds are met, copies that placement's networks into adNetwork/adWeight
 * and calls openAd. openAd tries networks through isAdReady until one displays, then adDone
 * notifies adExitFuncTarget with the placement name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

/// <summary>
/// Placement sections in configText have the form TAG:digit followed by comma-separated entries,
/// each a five-letter network code and a one-digit weight, ended by "||".
/// </summary>
[System.Serializable]
public class AdController : MonoBehaviour {
	
	// Private properties
	private string configText = "_||MYVER:2.0||SPLIT:0||OPGAM:0||MAINM:1CHART1,ADMBI2||BETLV:0||INGAM:0||GAMOV:0||TIMED:1ADMBI1,CHART2||";
	
	// Public props
	public float	myVersion = 1.0f;
	/// <summary>
	/// Copied into the static isAmazonStore at the start of Start, so the Inspector value decides
	/// the store path and the config download folder.
	/// </summary>
	public bool 	amazonStore = false;
	[System.NonSerialized] public static bool isAmazonStore = false;
	
	public string 	configFileUrl = "https://config.example/progs/adcontroller";
	public string	gameName = ""; // should be one single word, eg.: CookieRun, NinjaRun, Connect4 etc.
	public bool 	masterEnable 		= true;
	/// <summary>
	/// Also forced true when the AdCDownloadStop PlayerPrefs key exists, which a STOPP command in
	/// the config writes.
	/// </summary>
	public bool		AdCDownloadStop 	= false;
	
	/// <summary>
	/// splitTestType is the single digit after "SPLIT:"; 1 uses a random value saved per install, 2
	/// draws a new random value on each openAd call.
	/// </summary>
	private bool 	splitTestEnable = false;
	private int 	splitTestType = 0;
	
	/// <summary>
	/// delayBetweenAdsTimer is a Time.realtimeSinceStartup deadline; isDelayPassed moves it 240
	/// seconds ahead each time it lets an ad through.
	/// </summary>
	private float 	minDelayBetweenAds = 240; // seconds between ads
	private float	delayBetweenAdsTimer = 0;
	
	private bool 	adOpenGameActive = false;
	public string[] adOpenGameAdNetwork;
	public int[] 	adOpenGameWeight;
	/// <summary>
	/// Each ShowAfter value is the digit right after a placement tag; the matching counter grows on
	/// every showAd call and an ad is tried once the counter reaches ShowAfter, then it restarts at
	/// 0.
	/// </summary>
	private int		adOpenGameShowAfter = 3;
	private int		adOpenGameShowCounter = 0;
	
	private bool 	adMainMenuActive = false;	
	public string[] adMainMenuAdNetwork;
	public int[] 	adMainMenuWeight;
	private int		adMainMenuShowAfter = 2;
	private int		adMainMenuShowCounter = 0;
	
	private bool 	adBetweenLevelsActive = false;
	public string[]	adBetweenLevelsAdNetwork;
	public int[]	adBetweenLevelsWeight;
	private int		adBetweenLevelsShowAfter = 2;
	private int		adBetweenLevelsShowCounter = 0;
	
	private bool 	adInGameActive = false;
	public string[] adInGameAdNetwork;
	public int[] 	adInGameWeight;
	private int		adInGameShowAfter = 1;
	private int		adInGameShowCounter = 0;
	
	
	private bool 	adGameOverActive = false;
	public string[] adGameOverAdNetwork;
	public int[]	adGameOverWeight;
	private int		adGameOverShowAfter = 1;
	private int		adGameOverShowCounter = 0;
	
	/// <summary>
	/// Static and unserialized, so it is filled only by Start's TIMED parsing and read by Update.
	/// </summary>
	[System.NonSerialized] public static bool  adTimedActive = false;
	public string[] 	adTimedAdNetwork;
	public int[] 		adTimedWeight;
	/// <summary>
	/// Seconds between timed ads; a TIMED digit of 2 to 9 replaces it with digit times 60, while 1
	/// keeps 300.
	/// </summary>
	private int 		adTimedDelay = 300;
	/// <summary>
	/// Realtime deadline for the next timed ad, moved forward by resetTimedAdsTimer whenever any
	/// placement tries an ad.
	/// </summary>
	private float 		timedAdTimer = 0;
	
	/// <summary>
	/// Code of the banner currently owned (RVMBA, ADMOB or APPLB); while it is non-empty, isAdReady
	/// refuses new banner entries, and only bannerAction("remove") clears it.
	/// </summary>
	private string	displayingBanner = "";
	private bool 	bannerShowStatus = false;
	
	// Variables used
	public string[] adNetwork;
	/// <summary>
	/// adNetwork and adWeight are a working copy that showAd fills from one placement just before
	/// calling openAd, which then reads adNetwork.
	/// </summary>
	public int[] adWeight;
	
	// ChartBoost
	[System.NonSerialized] public static bool chartBoostReady = false;
	/// <summary>
	/// These readiness flags are public statics that this class only reads; isAdReady treats a
	/// network as available when its flag is true.
	/// </summary>
	[System.NonSerialized] public static bool amazonInterstitialReady = false;
	
	// AppLovin
	[System.NonSerialized] public static bool appLovinReady = false;

	// RevMob
	private string revMobStatus = ""; // disabled, ready, pause
	/// <summary>
	/// Realtime stamp taken when a RevMob ad is requested, used by setRevMobStatus to log how long
	/// the answer took.
	/// </summary>
	private float revMobTimer;

	// AdMob
	[System.NonSerialized] public static bool adMobInterstitialsReady = false;
	
	/// <summary>
	/// Helper objects that receive SendMessage calls; Start looks up the ChartBoost, RevMob, AdMob
	/// and Amazon ones by name, tsAppLovin must come from the Inspector.
	/// </summary>
	public GameObject tsChartBoost;
	public GameObject tsAmazon;
	public GameObject tsAppLovin;
	public GameObject tsRevMob;
	public GameObject tsAdMob;
	
	/// <summary>
	/// Set by openAd only when some network accepted the ad; showAd compares it with the requested
	/// placement to decide between a delayed and an immediate adDone.
	/// </summary>
	private string currentAdPlacement = "";
	public string adExitFunc = "adDoneFunction";
	public GameObject adExitFuncTarget;
	/// <summary>
	/// adDone does nothing unless this is true; adDoneTimerEnd is the realtime moment at which
	/// Update calls adDone.
	/// </summary>
	private bool adDoneTimer = false;
	private float adDoneTimerEnd;
	/// <summary>
	/// A placement name remembered by setShowAdOnNextSceneLoad and consumed by
	/// checkShowAdOnNextSceneLoad.
	/// </summary>
	private string showAdOnNextSceneLoad = "";
	
	/// <summary>
	/// App version read from the built-in config ("0" when it has no APPVER section), compared with
	/// the server's APPVER to set updateAvailable.
	/// </summary>
	private string configAppVersion = "";
	public GameObject newUpdateAvailableGO;
	public string newUpdateAvailableFunc = "";
	public bool updateAvailable = false;
	public string updateType = "";
	
	public bool printDebug = false;
	
	/// <summary>
	/// Coroutine, so it can wait up to 12 real seconds for the config download before parsing;
	/// placement arrays stay unfilled until it finishes.
	/// </summary>
	public IEnumerator Start () {
		
		isAmazonStore = amazonStore;
		if (isAmazonStore) myDebug("AdController: AMAZON ADS VALGT (Ikke Android)");
		else myDebug("AdController: Android Ads Valgt (Ikke Amazon)");
		
		Boolean configSaved = false;
		int _start = 0, _stop = 0;
		String _tempString = null;
		float _loadedVersion = 0;
		// getAppVersion runs on the built-in text before any saved or downloaded config can
		// replace it.
		configAppVersion = getAppVersion(configText);
		
		tsChartBoost = GameObject.Find("tsChartBoost");
		tsRevMob = GameObject.Find("tsRevMob");
		tsAdMob = GameObject.Find("tsAdMob");
		tsAmazon = GameObject.Find("EasyAmazonAdsManager");
		
		if (gameName == "") Debug.LogError("AdController: gameName NOT set! Sjekk også de andre parametere.");
		if (gameName == "AdController") myDebug("AdController: gameName = 'AdController'");
		
		// The offset 8 is the length of "||MYVER:"; for the default text the slice between it and
		// the next "||" is "2.0", so myVersion becomes 2.0.
		_start = configText.IndexOf("||MYVER:");
		_stop = configText.IndexOf("||", _start + 8);
		myVersion = float.Parse(configText.Substring(_start + 8, _stop - _start - 8), CultureInfo.InvariantCulture);
		
		// A saved config with a higher version replaces the built-in one; a lower or unreadable
		// one (version 0) is overwritten by the current text; an equal one is left alone.
		if (PlayerPrefs.HasKey("configText")) {
			_tempString = PlayerPrefs.GetString("configText");
			_loadedVersion = getConfigVersion(_tempString);
			if (_loadedVersion > 0) {
				if (_loadedVersion > myVersion) {
					configText = _tempString;
					myVersion = _loadedVersion;
					myDebug("configText: lagret versjon er nyere enn default, oppdaterer configText");
				} else if (_loadedVersion < myVersion) {
					PlayerPrefs.SetString("configText", configText);
					configSaved = true;
				}
			} else {
				PlayerPrefs.SetString("configText", configText);
				configSaved = true;
				myDebug("configText: gammel config ugyldig");
			}
		}
		
		// Value 1 enables and 2 disables ads; disableAds and setMasterEnableFalse write 2.
		if (PlayerPrefs.HasKey("mEnable_AdC")) {
			if (PlayerPrefs.GetInt("mEnable_AdC") == 1) masterEnable = true;
			if (PlayerPrefs.GetInt("mEnable_AdC") == 2) masterEnable = false;
		}
		
		// Only the key's presence matters, not its stored value.
		if (PlayerPrefs.HasKey("AdCDownloadStop")) AdCDownloadStop = true;
		
		// LOAD AdController Config File from server 
		if (!AdCDownloadStop || (!masterEnable && configAppVersion != "0")) {
			
			// Downloads the store-specific config; polling stops on completion, on an error, or
			// after 12 seconds of real time.
			WWW wwwConfig;
			string configDownloadUrl = null;
			if (isAmazonStore) configDownloadUrl = configFileUrl + "/amazon/" + gameName + ".txt"; 
			else configDownloadUrl = configFileUrl + "/android/" + gameName + ".txt";
			wwwConfig = new WWW (configDownloadUrl);
			
			float wwwTimeStart = Time.realtimeSinceStartup;
			float wwwLimitTime = 12;
			// Time.realtimeSinceStartup is used so the limit still runs out when Time.timeScale is
			// zero.
			while (!wwwConfig.isDone && string.IsNullOrEmpty(wwwConfig.error) && Time.realtimeSinceStartup - wwwTimeStart <= wwwLimitTime) {
				yield return new WaitForSeconds(0.5f);
			}
			
			// A timeout leaves isDone false and error empty, which reaches the final else and only
			// logs.
			if (!string.IsNullOrEmpty(wwwConfig.error)) myDebug("AdController www error: " + wwwConfig.error);
			else if (wwwConfig.isDone) {

				string serverText = wwwConfig.text;
				myDebug("Server response: " + serverText);
				
				if (!serverText.Contains("MYVER:")) myDebug("ERROR in loaded configText");
				else {
					_loadedVersion = getConfigVersion(serverText);
					// Only a strictly higher MYVER replaces and saves the config; the update check
					// below runs even when the text is not adopted.
					if (_loadedVersion > myVersion) {
						configText = serverText;
						PlayerPrefs.SetString("configText", configText);
						configSaved = true;
						myDebug("New ConfigText = " + configText);
					}
				
					// Both values parse with the invariant culture, so "1.5" means 1.5 on any
					// device locale; a server text without APPVER yields 0 and never signals an
					// update.
					float aVer = float.Parse (getAppVersion(serverText), CultureInfo.InvariantCulture);
					float confAppVer = float.Parse(configAppVersion, CultureInfo.InvariantCulture);
					if (aVer > confAppVer) {
						updateAvailable = true;
						updateType = "";
						// 13 is the length of "||UPDATETYPE:"; the found type is passed as the
						// argument of newUpdateAvailableFunc.
						_start = serverText.IndexOf("||UPDATETYPE:");
						if (_start > 0) {
							_stop = serverText.IndexOf("||", _start + 13);
							if (_stop > 0) updateType = serverText.Substring(_start + 13, _stop - _start - 13);
						}
						if (newUpdateAvailableGO != null && newUpdateAvailableFunc != "") newUpdateAvailableGO.SendMessage(newUpdateAvailableFunc, updateType);
					}
				}
			} else Debug.Log("www.isDone = false");
			
		}
		
		// Reads one character after "SPLIT:"; "0" disables split testing, and the same digit
		// becomes splitTestType.
		_start = configText.IndexOf("||SPLIT:");
		if (_start > 0) {
			if (configText.Substring(_start + 8, 1) == "0") splitTestEnable = false;
			else splitTestEnable = true;
			splitTestType = int.Parse(configText.Substring(_start + 8, 1));
		}
		
		// COMMANDS
		_start = configText.IndexOf("||COMND:");
		// Command list, comma separated; only STOPP is acted on here, and it takes effect on the
		// next Start by stopping future downloads.
		if (_start > 0) {
			_start += 8;
			_stop = configText.IndexOf("||", _start);
			_tempString = configText.Substring(_start, _stop - _start);
			String[] _commands = _tempString.Split(","[0]);
			for(_start = 0; _start < _commands.Length; _start++) if (_commands [_start] == "STOPP") {
				PlayerPrefs.SetInt("AdCDownloadStop",1);
				configSaved = true;
			}
		}
			
		// Example: "OPGAM:3CHART1,ADMOB2" gives ShowAfter 3, networks CHART and ADMOB with weights
		// 1 and 2; "OPGAM:0" turns the placement off and leaves its arrays as they were.
		_start = configText.IndexOf("||OPGAM:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adOpenGameActive = true;
			adOpenGameShowAfter = int.Parse(configText.Substring(_start,1));
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			String[] _networks = _tempString.Split(","[0]);
			
			adOpenGameAdNetwork = new String[_networks.Length];
			adOpenGameWeight = new int[_networks.Length];
			for(_start = 0; _start < _networks.Length; _start++) {
				// Each entry must hold at least six characters: a five-letter code, then a weight
				// digit.
				adOpenGameAdNetwork[_start] = _networks[_start].Substring(0,5);
				adOpenGameWeight[_start] = int.Parse(_networks[_start].Substring(5,1));
			}
		} else adOpenGameActive = false;
			
		// With the default text "MAINM:1CHART1,ADMBI2", every main menu call tries ChartBoost
		// first and then AdMob interstitials.
		_start = configText.IndexOf("||MAINM:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adMainMenuActive = true;
			adMainMenuShowAfter = int.Parse(configText.Substring(_start,1));
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			
			String[] _networks2 = _tempString.Split(","[0]);
			
			adMainMenuAdNetwork = new String[_networks2.Length];
			adMainMenuWeight = new int[_networks2.Length];
			for(_start = 0; _start < _networks2.Length; _start++) {
				adMainMenuAdNetwork[_start] = _networks2[_start].Substring(0,5);
				adMainMenuWeight[_start] = int.Parse(_networks2[_start].Substring(5,1));
			}
			
		} else adMainMenuActive = false;
			
		// Same layout as the sections above, for ads between levels.
		_start = configText.IndexOf("||BETLV:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adBetweenLevelsActive = true;
			adBetweenLevelsShowAfter = int.Parse(configText.Substring(_start,1));
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			String[] _networks3 = _tempString.Split(","[0]);
			
			adBetweenLevelsAdNetwork = new String[_networks3.Length];
			adBetweenLevelsWeight = new int[_networks3.Length];
			for(_start = 0; _start < _networks3.Length; _start++) {
				adBetweenLevelsAdNetwork[_start] = _networks3[_start].Substring(0,5);
				adBetweenLevelsWeight[_start] = int.Parse(_networks3[_start].Substring(5,1));
			}
		} else adBetweenLevelsActive = false;		
			
		// Same layout, for ads during play.
		_start = configText.IndexOf("||INGAM:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adInGameActive = true;
			adInGameShowAfter = int.Parse(configText.Substring(_start,1));
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			String[] _networks4 = _tempString.Split(","[0]);
			
			adInGameAdNetwork = new String[_networks4.Length];
			adInGameWeight = new int[_networks4.Length];
			for(_start = 0; _start < _networks4.Length; _start++) {
				adInGameAdNetwork[_start] = _networks4[_start].Substring(0,5);
				adInGameWeight[_start] = int.Parse(_networks4[_start].Substring(5,1));
			}
		} else adInGameActive = false;
			
		// Same layout, for the game over screen.
		_start = configText.IndexOf("||GAMOV:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adGameOverActive = true;
			adGameOverShowAfter = int.Parse(configText.Substring(_start,1));
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			String[] _networks5 = _tempString.Split(","[0]);
			adGameOverAdNetwork = new String[_networks5.Length];
			adGameOverWeight = new int[_networks5.Length];
			for(_start = 0; _start < _networks5.Length; _start++) {
				adGameOverAdNetwork[_start] = _networks5[_start].Substring(0,5);
				adGameOverWeight[_start] = int.Parse(_networks5[_start].Substring(5,1));
			}
		} else adGameOverActive = false;
		
		// Here the digit is a delay in minutes rather than a ShowAfter count, and this path also
		// sets the static adTimedActive read by Update.
		_start = configText.IndexOf("||TIMED:");
		_start += 8;
		if (configText.Substring(_start,1) != "0") {
			adTimedActive = true;
			_tempString = configText.Substring(_start,1);
			// Example: "TIMED:5..." gives adTimedDelay = 5 * 60 = 300 seconds, "TIMED:9..." gives
			// 540.
			if (_tempString == "2" || _tempString == "3" || _tempString == "4" || _tempString == "5" || _tempString == "6" || _tempString == "7" || _tempString == "8" || _tempString == "9") adTimedDelay = int.Parse(_tempString) * 60;
			_start ++;
			_stop = configText.IndexOf("||",_start);
			_tempString = configText.Substring(_start,_stop - _start);
			String[] _networks6 = _tempString.Split(","[0]);
			
			adTimedAdNetwork = new String[_networks6.Length];
			adTimedWeight = new int[_networks6.Length];
			for(_start = 0; _start < _networks6.Length; _start++) {
				adTimedAdNetwork[_start] = _networks6[_start].Substring(0,5);
				adTimedWeight[_start] = int.Parse(_networks6[_start].Substring(5,1));
			}
		} else adTimedActive = false;
			
		// Type 1 keeps one random value per install so that the player always starts from the same
		// network; a stored 0 counts as not yet drawn.
		if (splitTestEnable) {
			if (splitTestType == 1) { // lagre den driftede verdien i PlayerPrefs
				if (PlayerPrefs.HasKey("splitTest")) {
					if (PlayerPrefs.GetFloat("splitTest") == 0) { //lagret verdi ikke initiert
						PlayerPrefs.SetFloat("splitTest", UnityEngine.Random.value);
						configSaved = true;
					}
				} else {
					PlayerPrefs.SetFloat("splitTest", UnityEngine.Random.value);
					configSaved = true;
				}
			}
		} else {
			// Without split testing a 0 is stored, so openAd starts at the first network.
			if (!PlayerPrefs.HasKey("splitTest")) {
				PlayerPrefs.SetFloat("splitTest", 0);
				configSaved = true;
			}
		}
		
		// Starts the first timed-ad countdown from the moment configuration finishes.
		resetTimedAdsTimer();
		
		// A single PlayerPrefs.Save covers every earlier write in this method.
		if (configSaved) PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Runs each frame to finish pending ads and fire timed ads, both measured in real time.
	/// </summary>
	public void  Update () {
		// Fires once adDoneTimerEnd has passed; adDone clears adDoneTimer, so it is not repeated.
		if (adDoneTimer && !(adDoneTimerEnd >= Time.realtimeSinceStartup)) adDone();
		
		// The timer is reset before showAd, so a timed ad blocked by the minimum delay is retried
		// only after another full adTimedDelay.
		if (adTimedActive && !(Time.realtimeSinceStartup <= timedAdTimer)) {
			resetTimedAdsTimer();
			showAd("TIMED");
		}
	}
	
	/// <summary>
	/// Any placement that reaches its threshold calls this, so timed ads only appear after
	/// adTimedDelay seconds without another attempted ad.
	/// </summary>
	public void resetTimedAdsTimer() {
		timedAdTimer = Time.realtimeSinceStartup + adTimedDelay;
	}
	
	/// <summary>
	/// Returns the MYVER number, or 0 when the tag is missing; the tag must not sit at index 0, so
	/// valid texts start with a leading character as the default "_" does.
	/// </summary>
	public float getConfigVersion(string ctext) {
		float _c = 0;
		int _s = 0, _s2 = 0;
		
		_s = ctext.IndexOf("||MYVER:");
		if (_s > 0) {
			_s2 = ctext.IndexOf("||", _s + 8);
			_c = float.Parse(ctext.Substring(_s + 8, _s2 - _s - 8), CultureInfo.InvariantCulture);
		}
		return _c;
	}
	/// <summary>
	/// Returns the APPVER text as a string, or "0" when the tag is missing; 9 is the length of
	/// "||APPVER:".
	/// </summary>
	public string getAppVersion(string ctext) {
		string _c = "0";
		int _s = 0, _s2 = 0;
		
		_s = ctext.IndexOf("||APPVER:");
		if (_s > 0) {
			_s2 = ctext.IndexOf("||", _s + 9);
			_c = ctext.Substring(_s+9, _s2 - _s - 9);
		}
		return _c;
	}
	
	/// <summary>
	/// Has a side effect: a true result starts a new 240 second window, so call it only when an ad
	/// is really going to be tried.
	/// </summary>
	public bool isDelayPassed() {
		if (Time.realtimeSinceStartup > delayBetweenAdsTimer) {
			delayBetweenAdsTimer = Time.realtimeSinceStartup + minDelayBetweenAds;
			return true;
		} else {
			Debug.Log("Min delay between Ads is not passed, no Ads shown.");
			return false;
		}
	}
	
	/// <summary>
	/// Persists the opt-out for later launches and turns ads off for this session at once.
	/// </summary>
	public void disableAds() {
		PlayerPrefs.SetInt("mEnable_AdC", 2);
		PlayerPrefs.Save();
		
		masterEnable = false;
	}
	
	/// <summary>
	/// Accepts both readable names and config tags, e.g. "MainMenu" or "MAINM"; the name passed in
	/// is what adExitFunc later receives.
	/// </summary>
	public void showAd(string adPlacement) {
		myDebug("showAd Network=" + adPlacement + " masterEnable: " + masterEnable);
		if (masterEnable) {
			
			// On the Amazon store placements, counters and config sections are skipped: every call
			// shows an Amazon interstitial or, when it is not ready, an AdMob one.
			if (isAmazonStore) {
				if (amazonInterstitialReady) displayAmazonAd();
				else displayAdMobInterstitials();
				adPlacement = "Amazon";
			} else {
				int i;
				
				// Open game and main menu ads only need their counter; they skip isDelayPassed and
				// do not start its 240 second window.
				if (adPlacement == "OpenGame" || adPlacement == "OPGAM") if (adOpenGameActive) {
					adOpenGameShowCounter++;
					// Example: with ShowAfter 3 the first two calls only count, the third tries an
					// ad and resets the counter.
					if (adOpenGameShowAfter <= adOpenGameShowCounter) {
						resetTimedAdsTimer();
						adOpenGameShowCounter = 0;
						adNetwork = new String[adOpenGameAdNetwork.Length];
						adWeight = new int[adOpenGameAdNetwork.Length];
						for(i = 0; i < adNetwork.Length; i++) {
							adNetwork[i] = adOpenGameAdNetwork[i];
							adWeight[i] = adOpenGameWeight[i];
						}
						openAd(adPlacement);
					}
				}
				
				if (adPlacement == "MainMenu" || adPlacement == "MAINM") {
					myDebug("adPlacement=MainMenu, adMainMenuActive: " + adMainMenuActive + " adMainMenuShowCounter: " + adMainMenuShowCounter);
					if (adMainMenuActive) {
						adMainMenuShowCounter++;
						if (adMainMenuShowAfter <= adMainMenuShowCounter) {
							resetTimedAdsTimer();
							adMainMenuShowCounter = 0;
							adNetwork = new String[adMainMenuAdNetwork.Length];
							adWeight = new int[adMainMenuAdNetwork.Length];
							for(i = 0; i < adNetwork.Length; i++) {
								adNetwork[i] = adMainMenuAdNetwork[i];
								adWeight[i] = adMainMenuWeight[i];
							}
							openAd(adPlacement);
						}
					}
				}
				if (adPlacement == "BetweenLevels" || adPlacement == "BETLV") if (adBetweenLevelsActive) {
					adBetweenLevelsShowCounter++;
					// Because of the && the minimum delay is checked, and its window restarted,
					// only when the counter has reached its threshold.
					if (adBetweenLevelsShowAfter <= adBetweenLevelsShowCounter && isDelayPassed() ) {
						resetTimedAdsTimer();
						adBetweenLevelsShowCounter = 0;
						adNetwork = new String[adBetweenLevelsAdNetwork.Length];
						adWeight = new int[adBetweenLevelsAdNetwork.Length];
						for(i = 0; i < adNetwork.Length; i++) {
							adNetwork[i] = adBetweenLevelsAdNetwork[i];
							adWeight[i] = adBetweenLevelsWeight[i];
						}
						openAd(adPlacement);
					}
				}
				if (adPlacement == "InGame" || adPlacement == "INGAM") if (adInGameActive) {
					adInGameShowCounter++;
					if (adInGameShowAfter <= adInGameShowCounter && isDelayPassed() ) {
						resetTimedAdsTimer();
						adInGameShowCounter = 0;
						adNetwork = new String[adInGameAdNetwork.Length];
						adWeight = new int[adInGameAdNetwork.Length];
						for(i = 0; i < adNetwork.Length; i++) {
							adNetwork[i] = adInGameAdNetwork[i];
							adWeight[i] = adInGameWeight[i];
						}
						openAd(adPlacement);
					}
				}
				if (adPlacement == "GameOver" || adPlacement == "GAMOV") if (adGameOverActive) {
					adGameOverShowCounter++;
					if (adGameOverShowAfter <= adGameOverShowCounter && isDelayPassed() ) {
						resetTimedAdsTimer();
						adGameOverShowCounter = 0;
						adNetwork = new String[adGameOverAdNetwork.Length];
						adWeight = new int[adGameOverAdNetwork.Length];
						for(i = 0; i < adNetwork.Length; i++) {
							adNetwork[i] = adGameOverAdNetwork[i];
							adWeight[i] = adGameOverWeight[i];
						}
						openAd(adPlacement);
					}
				}
				// All spellings become "TIMED" so the name stored by openAd matches the check
				// below and callers receive one form.
				if (adPlacement == "timed" || adPlacement == "Timed" || adPlacement == "TIMED") {
					adPlacement = "TIMED";
					if (adTimedActive && isDelayPassed() ) {
						resetTimedAdsTimer();
						adNetwork = new String[adTimedAdNetwork.Length];
						adWeight = new int[adTimedAdNetwork.Length];
						for(i = 0; i < adNetwork.Length; i++) {
							adNetwork[i] = adTimedAdNetwork[i];
							adWeight[i] = adTimedWeight[i];
						}
						openAd(adPlacement);
					}
				}
			}
			// A network accepted this placement, so the exit call waits 5 real seconds via Update.
			if ( adPlacement != ""  &&  currentAdPlacement == adPlacement ) {
				adDoneTimer = true;
				adDoneTimerEnd = Time.realtimeSinceStartup + 5;
			} else {
				// Sets the flag first because adDone returns early without it; the callback is
				// sent only if currentAdPlacement is non-empty.
				adDoneTimer = true;
				adDone();
			}
		}
	}
	
	/// <summary>
	/// Walks adNetwork once in a circle starting at an index derived from the split value, and
	/// records the placement if any network shows an ad.
	/// </summary>
	public void openAd(string adPlacement) {
		myDebug("openAd: " + adPlacement);
		
		int distribution = 0;
		float splitRanControl = 0;
		
		// splitRanControl stays 0 without split testing, so the walk starts at index 0.
		if (splitTestEnable) {
			if (splitTestType == 1) splitRanControl = PlayerPrefs.GetFloat("splitTest");
			if (splitTestType == 2) splitRanControl = UnityEngine.Random.value;
		}
		
		// Example: value 0.6 with two networks gives Floor(1.2) = 1, so the second network is
		// tried first and the first one after it.
		distribution = (int)Mathf.Floor( splitRanControl * adNetwork.Length );
		
		Boolean _readyToShow = false;
		for(int i = 0; i < adNetwork.Length; i++) {
			// isAdReady shows the ad as a side effect; once one succeeds, the && stops further
			// calls, so at most one network displays per call.
			if (!_readyToShow && isAdReady(adNetwork[distribution])) _readyToShow = true;
			
			distribution++;
			if (distribution > adNetwork.Length-1) distribution = 0;
		}
		
		// adWeight is copied in by showAd, but the order of tries here depends only on the start
		// index.
		if (_readyToShow) currentAdPlacement = adPlacement;
	}
	
	/// <summary>
	/// Shows the ad immediately when the network can take it and returns whether it did; unknown
	/// codes return false.
	/// </summary>
	public bool isAdReady(string tNetwork) {
		Boolean _ok = false;
		if (tNetwork == "CHART" && chartBoostReady) {
			displayChartBoostAd();
			_ok = true;
		}
		if (tNetwork == "APPLV" && appLovinReady) {
			displayAppLovinAd();
			_ok = true;
		}
		// RevMob counts as available unless its status is disabled or paused; displayRevMobAd sets
		// pause until setRevMobStatus clears it.
		if (tNetwork == "RVMOB" && revMobStatus != "disabled" && revMobStatus != "pause") {
			displayRevMobAd();
			_ok = true;
		}
		// When no AdMob interstitial is ready, a cache request is sent so that a later call can
		// succeed, and the next network is tried.
		if (tNetwork == "ADMBI") {
			if (adMobInterstitialsReady) {
				_ok = true;
				displayAdMobInterstitials();
			} else cacheAdMobInterstitials();
		}
		// Banner codes only succeed while no banner is held; they mark the banner and show it
		// rather than an interstitial.
		if (tNetwork == "ADMOB" && displayingBanner == "") {
			displayAdMobAd();
			_ok = true;
		}
		if (tNetwork == "APPLB" && displayingBanner == "") {
			displayApplovinAdBanner();
			_ok = true;
		}
		myDebug("tNetwork=" + tNetwork + ", ok=" + _ok);
		return _ok;
	}
	
	
	
	/// <summary>
	/// Sends the exit message once per finished ad, then clears the placement so the next showAd
	/// starts fresh.
	/// </summary>
	public void adDone() {
		if (adDoneTimer) {
			adDoneTimer = false;
			
			// DontRequireReceiver keeps SendMessage from logging an error when the target has no
			// such method.
			if (adExitFuncTarget != null && adExitFunc != "" && currentAdPlacement != "") adExitFuncTarget.SendMessage(adExitFunc, currentAdPlacement, SendMessageOptions.DontRequireReceiver);
			currentAdPlacement = "";
		}
	}
	
	/// <summary>
	/// Each display helper forwards a named message to its network's helper object.
	/// </summary>
	public void displayChartBoostAd() {
		myDebug("showChartBoost");
		tsChartBoost.SendMessage("showChartBoost");
	}
	
	public void displayAmazonAd() {
		myDebug("AdController: showAmazonInterstitial");
		tsAmazon.SendMessage("showAmazonInterstitial");
	}
	
	public void displayAppLovinAd() {
		myDebug("showAppLovin");
		tsAppLovin.SendMessage("showAppLovin");
	}
	
	/// <summary>
	/// Puts RevMob into pause so isAdReady skips it until setRevMobStatus reports back.
	/// </summary>
	public void displayRevMobAd() {
		myDebug("showRevMob");
		revMobStatus = "pause";
		revMobTimer = Time.realtimeSinceStartup;
		tsRevMob.SendMessage("showRevMob");
	}
	
	/// <summary>
	/// Takes the banner slot and then routes the show through bannerAction, which reads
	/// displayingBanner.
	/// </summary>
	public void displayRevMobAdBanner() {
		displayingBanner = "RVMBA";
		bannerShowStatus = true;
		
		myDebug("showRevMobBanner");
		revMobStatus = "pause";
		bannerAction ("show");
	}
	
	/// <summary>
	/// The random number only makes repeated log lines distinguishable.
	/// </summary>
	public void displayAdMobInterstitials() {
		myDebug("showAdMob Interstatials " + UnityEngine.Random.Range (0, 1000));
		tsAdMob.SendMessage("showInterstitial");
	}
	
	public void cacheAdMobInterstitials() {
		tsAdMob.SendMessage("cacheInterstitials");
	}
	
	public void displayAdMobAd() {
		displayingBanner = "ADMOB";
		bannerShowStatus = true;
		
		myDebug("showAdMobBanner");
		bannerAction ("show");
	}
	
	public void displayApplovinAdBanner() {
		displayingBanner = "APPLB";
		bannerShowStatus = true;
		
		myDebug("showApplovinBanner");
		bannerAction ("show");
	}
	
	/// <summary>
	/// Called back with RevMob's result; the status is logged and then cleared, which makes RevMob
	/// eligible again whatever the result was.
	/// </summary>
	public void setRevMobStatus(string myStatus) {
		revMobStatus = myStatus;
		
		float timer = Time.realtimeSinceStartup - revMobTimer;
		myDebug("revMobStatus=" + revMobStatus + " in " + timer + " s");
		
		
		// An empty status passes both checks in isAdReady, unlike disabled or pause.
		revMobStatus = "";
		
		if (displayingBanner != "" && myStatus == "ok") bannerShowStatus = true;
	}
	
	/// <summary>
	/// Sends hide, show or remove to the helper of whichever banner displayingBanner names; with no
	/// banner held only bannerShowStatus changes.
	/// </summary>
	public void bannerAction(string action) {
		if (action == "hide") {
			bannerShowStatus = false;
			if (displayingBanner == "RVMBA") tsRevMob.SendMessage("revMobBannerAction", "hide");
			if (displayingBanner == "ADMOB") tsAdMob.SendMessage("adMobBannerAction", "hide");
			if (displayingBanner == "APPLB") tsAppLovin.SendMessage("appLovinBannerAction", "hide");
		} else if (action == "show") {
			bannerShowStatus = true;
			if (displayingBanner == "RVMBA") tsRevMob.SendMessage("revMobBannerAction", "show");
			if (displayingBanner == "ADMOB") tsAdMob.SendMessage("adMobBannerAction", "show");
			if (displayingBanner == "APPLB") tsAppLovin.SendMessage("appLovinBannerAction", "show");
		} else if (action == "remove") {
			bannerShowStatus = false;
			if (displayingBanner == "RVMBA") tsRevMob.SendMessage("revMobBannerAction", "remove");
			if (displayingBanner == "ADMOB") tsAdMob.SendMessage("adMobBannerAction", "remove");
			if (displayingBanner == "APPLB") tsAppLovin.SendMessage("appLovinBannerAction", "remove");
			// Clearing the slot lets isAdReady accept ADMOB or APPLB banner entries again; hide
			// keeps the slot.
			displayingBanner = "";
		}
	}
	
	/// <summary>
	/// Static, so it needs no instance: it only writes the stored opt-out, which a later Start
	/// turns into masterEnable = false.
	/// </summary>
	public static void setMasterEnableFalse() {
		PlayerPrefs.SetInt("mEnable_AdC", 2);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Wrappers for SendMessage or UI callers that cannot pass a placement argument.
	/// </summary>
	public void showAdOpenGame() {
		showAd ("OpenGame");
	}
	
	public void showAdMainMenu() {
		showAd ("MainMenu");
	}
	
	public void showAdBetweenLevels() {
		showAd("BetweenLevels");
	}
	
	public void showAdInGame() {
		showAd("InGame");
	}
	
	public void showAdGameOver() {
		showAd("GameOver");
	}
	
	/// <summary>
	/// Button-friendly wrappers around bannerAction.
	/// </summary>
	public void guiShowBanner() {
		bannerAction("show");
	}
	
	public void guiHideBanner() {
		bannerAction("hide");
	}
	
	public void guiRemoveBanner() {
		bannerAction("remove");
	}
	
	/// <summary>
	/// Only stores the name; nothing is shown until checkShowAdOnNextSceneLoad runs.
	/// </summary>
	public void setShowAdOnNextSceneLoad(string placement) {
		showAdOnNextSceneLoad = placement;
	}
	
	/// <summary>
	/// Copies and clears the stored name first, so a showAd that calls back here cannot show the
	/// same placement twice.
	/// </summary>
	public void checkShowAdOnNextSceneLoad() {
		if (showAdOnNextSceneLoad != "") {
			string _temp = showAdOnNextSceneLoad;
			
			// vymazat hodnotu po provedení
			showAdOnNextSceneLoad = "";
			
			showAd(_temp);
		}
	}
	
	/// <summary>
	/// Logs only when printDebug is on; with gameName "AdController" it also shows the message on
	/// the LabelDebug object.
	/// </summary>
	public void myDebug(string txt) {
		if (printDebug) {
			Debug.Log("MYDEBUG: " + txt);
			// GameObject.Find needs an active object named LabelDebug with a UILabel component in
			// that scene.
			if (gameName == "AdController") GameObject.Find("LabelDebug").GetComponent<UILabel>().text = txt + "\n";
		}
	}
}
