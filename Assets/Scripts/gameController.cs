/*
 * Sets up each scene. Awake creates UIRoot from its prefab if none exists. Start creates AdC,
 * GameFunctions and Hints when they are missing and renames each clone so later GameObject.Find
 * calls by name locate it. Start also moves the loading panel off screen, shows the social panel
 * and hides the hints helper.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class gameController:MonoBehaviour
{

	public GameObject prefab_AdC;
	public GameObject prefab_UIRoot;
	public GameObject prefab_Facebook;
	public GameObject prefab_Hints;
	public GameObject prefab_GameNews; 
	public GameObject prefab_GameFunctions;


	public void Awake(){
		
			GameObject go;
			if (GameObject.Find("UIRoot") == null){
				go = (GameObject)Instantiate(prefab_UIRoot, Vector3.zero, Quaternion.identity);
				go.name = "UIRoot";
			
				// On screens narrower than 1.4:1 the purchase close button moves to x = 390, as
				// YachtAd does; this runs only when UIRoot is newly created.
				if((float)Screen.width / Screen.height < 1.4f){
					go = GameObject.Find("Panel-Purchase/Button-Close");
			
					if (go != null){
						Vector3 pos = go.transform.localPosition;
						pos.x = 390;
						go.transform.localPosition = pos;
						}
				}

		}
		
	}
	
	  
	public void Start(){
		GameObject go;
		
		Vector3 pos = GameObject.Find("Panel-loading").transform.localPosition;
		pos.y = -5000;
		GameObject.Find("Panel-loading").transform.localPosition = pos;
		

		// If AdC already exists, no new one is made; instead the AdController object is asked to
		// show the "MainMenu" ad.
		if (GameObject.Find("AdC") == null){ //i.e. on scene loads, if ad controller does not exist, create it
			go = (GameObject)Instantiate(prefab_AdC, Vector3.zero, Quaternion.identity);
			go.name = "AdC";
		}
		
		else //if ad controller exists, ask ad controller to "showAd' at 'MainMenu'
			GameObject.Find("AdController").SendMessage("showAd","MainMenu");
	
	
		
		if (GameObject.Find("GameFunctions") == null){
			go = (GameObject)Instantiate(prefab_GameFunctions, Vector3.zero, Quaternion.identity);
			go.name = "GameFunctions";

		}
		
			//Show Social icon

			GameObject.Find("Panel-Social").SendMessage("showHideSocial",true);
			
		
		if (GameObject.Find("Hints") == null){
			go = (GameObject)Instantiate(prefab_Hints, Vector3.zero, Quaternion.identity);
			go.name = "Hints";
		}
		
		GameObject.Find("Hints").SendMessage("showHideHelper",false);
		

	}
	

	public void loadLevel(int lvl)
	{
		SceneManager.LoadScene(lvl);
	}

	public void changeUIBMessageTarget(string objectName, GameObject target){
		GameObject myGUIButtonObj = GameObject.Find(objectName);
		// Retargets the named object's UIButtonMessage; if no object has that name, Find returns
		// null and GetComponent throws.
		UIButtonMessage myComp = myGUIButtonObj.GetComponent<UIButtonMessage>();
		myComp.target = target;

	}
}
