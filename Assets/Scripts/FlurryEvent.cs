/*
 * Holds one custom analytics event name, which registerEvent logs and sends through Unity
 * Analytics; Start only checks that a name was entered, and if not logs an error giving the
 * object's parent/child path.
 */
using UnityEngine;
using UnityEngine.Analytics;

[System.Serializable]
public class FlurryEvent:MonoBehaviour
{

	public string eventName;
	
	
	public FlurryEvent(){
		eventName = string.Empty;
	}
	
	public void Start(){
		GameObject parentGO = null;
		
		if (transform.parent != null)
			parentGO = transform.parent.gameObject;
			
		string hierarchyName = string.Empty;
		
		if (parentGO != null)
			hierarchyName = parentGO.name + "/";
		
		hierarchyName = hierarchyName + gameObject.name;
		
		if (eventName == string.Empty)
			Debug.LogError("eventName not entered in GO: " + hierarchyName);
		
	}
	
	public void registerEvent(){

		Debug.Log("Event: " + eventName);
		Analytics.CustomEvent(eventName);



	}
}
