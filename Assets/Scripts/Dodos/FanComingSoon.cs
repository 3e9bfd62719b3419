/*
 * Turns UI button presses into messages of the same name sent to the "tsFacebook" object. Nothing
 * is sent when that object is missing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FanComingSoon : MonoBehaviour
{
	public virtual void comingSoonButton()
	{
		doAction("comingSoonButton");
	}

	public virtual void closeFan()
	{
		doAction("closeFan");
	}

	public virtual void fbFan()
	{
		doAction("fbFan");
	}

	public virtual void twFan()
	{
		doAction("twFan");
	}

	public virtual void doAction(string action)
	{
		Debug.Log("Button Action=" + action);
		GameObject go = GameObject.Find("tsFacebook");
		if (go != null)
		{
			go.SendMessage(action);
		}
	}
}
