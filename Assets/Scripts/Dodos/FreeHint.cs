/*
 * Lets the Facebook and Twitter free-hint buttons work at most three times each. It counts presses
 * in PlayerPrefs under "fhfb" and "fhtw" and forwards each allowed press to "tsFacebook".
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class FreeHint : MonoBehaviour
{
	public virtual void fbButtonPurchase()
	{
		// GetInt returns 0 when the key is absent. Counts 0, 1 and 2 pass, so the fourth and later
		// presses do nothing.
		int tryToFB = PlayerPrefs.GetInt("fhfb");
		if (tryToFB < 3)
		{
			doAction("fbButton");
			tryToFB++;
			PlayerPrefs.SetInt("fhfb", tryToFB);
			// Saving right away keeps the count if the app is killed after the share starts.
			PlayerPrefs.Save();
			Analytics.CustomEvent("fbButtonFreeHint");
		}
	}

	public virtual void twButtonPurchase()
	{
		int tryToFB = PlayerPrefs.GetInt("fhtw");
		if (tryToFB < 3)
		{
			doAction("twButton");
			tryToFB++;
			PlayerPrefs.SetInt("fhtw", tryToFB);
			PlayerPrefs.Save();
			Analytics.CustomEvent("twButtonFreeHint");
		}
	}

	public virtual void doAction(string action)
	{
		Debug.Log("Action=" + action);
		GameObject go = GameObject.Find("tsFacebook");
		if (go != null)
		{
			go.SendMessage(action);
		}
	}
}
