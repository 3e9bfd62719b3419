/*
 * Turns button presses into SendMessage calls on its own GameObject, so only methods on components
 * of that same object, such as Social's, receive them; showHideSocial also sets the rate button
 * and slides the panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SocialPanel:MonoBehaviour
{


	public GameObject rateBtn;
	public UISprite shareSprite;

	public void Start(){


	}

	public void share(){
		doAction("openNativeShare");
	}
	public void fbButton(){
		doAction("fbButton");
	}

	public void twButton(){
		doAction("twButton");
	}

	public void smsButton(){
		doAction("smsButton");
	}

	public void doAction(string action){
		Debug.Log("Action=" + action);
		gameObject.SendMessage(action);	
	}

	public void showHideSocial(bool show){

		bool showRateBtn = false;

		if (PlayerPrefs.HasKey("Level") && PlayerPrefs.HasKey("boot"))
		{
			// The rate button shows only when saved Level exceeds 5 and boot exceeds 1, e.g. Level
			// 6 with boot 2; if either key is missing it stays hidden.
			if (PlayerPrefs.GetInt("Level") > 5 && PlayerPrefs.GetInt("boot") > 1)
				showRateBtn = true;

		}


		
		if (showRateBtn)
			rateBtn.SetActive(true);
		else
			rateBtn.SetActive(false);

		if (show){
			Vector3 pos = gameObject.transform.localPosition;
			pos.x = -140.0f;
			gameObject.transform.localPosition = pos;
			iTween.MoveTo (gameObject, new Hashtable { {"x", 0}, {"time", 0.8f}, {"islocal", true}, {"easetype", "easeOutQuad"} });
		}

		else{
			iTween.MoveTo (gameObject, new Hashtable { {"x", -140}, {"time", 0.8f}, {"islocal", true}, {"easetype", "easeInQuad"} });
		}



	}
}
