/*
 * Holds two per-platform key strings as inspector fields, empty by default; no code in this class
 * reads them.
 */
using UnityEngine;

[System.Serializable]
public class FlurryInit:MonoBehaviour
{
	public string ios_Key;
	public string android_Key;
	
	
	public FlurryInit(){
		ios_Key = string.Empty;
		android_Key = string.Empty;

	}


	
}
