/*
 * Finds the finger-gesture object under any of three names and toggles it. disableFingerGestures
 * stores what it found so enableFingerGestures can reactivate it, because GameObject.Find does not
 * return inactive objects.
 */
using UnityEngine;



[System.Serializable]
public class enableDisableFingerGestures:MonoBehaviour
{

	
	private GameObject fingerGestures;
	
	public void disableFingerGestures(){
		GameObject gameObj = GameObject.Find("FingerGestures");	
		
		//Check others as well
		if (gameObj == null)
			gameObj = GameObject.Find("_FingerGestureObj");
		
		if (gameObj == null)
			gameObj = GameObject.Find("!!FingerGestureObj");
		
		if (gameObj != null){
			fingerGestures = gameObj;
			
			fingerGestures.SetActive(false);
		}
	}
	
	public void enableFingerGestures(){
		
		if (fingerGestures != null)
			fingerGestures.SetActive(true);
			
	}
	
	/// <summary>
	/// Same three-name lookup, but without storing or changing the object; returns null when none
	/// exists.
	/// </summary>
	public GameObject findFingerGesturesObj(){
		GameObject gameObj = GameObject.Find("FingerGestures");	
		
		//Check others as well
		if (gameObj == null)
			gameObj = GameObject.Find("_FingerGestureObj");
		
		if (gameObj == null)
			gameObj = GameObject.Find("!!FingerGestureObj");
			
		return gameObj;
	}


}
