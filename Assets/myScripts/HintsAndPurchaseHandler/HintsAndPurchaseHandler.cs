/*
 * Forwards hint and purchase button presses by name to the "Hints" object, logging each one. If
 * that object is missing, nothing is sent.
 */
using System;
using UnityEngine;

public class HintsAndPurchaseHandler : MonoBehaviour
{
	public virtual void hintsRequesterYes()
	{
		doAction("hintsRequesterYes");
	}

	public virtual void hintsRequesterNo()
	{
		doAction("hintsRequesterNo");
	}

	public virtual void hints2()
	{
		doAction("hints2");
	}

	public virtual void hints5()
	{
		doAction("hints5");
	}

	public virtual void hintsClose()
	{
		doAction("hintsClose");
	}

	public virtual void twButton()
	{
		doAction("twButton");
	}

	public virtual void fbButton()
	{
		doAction("fbButton");
	}

	public virtual void doAction(string action)
	{
		Debug.Log("Button Action=" + action);
		GameObject go = GameObject.Find("Hints");
		if (go != null)
		{
			go.SendMessage(action);
		}
	}
}
