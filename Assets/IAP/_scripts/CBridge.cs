/*
 * Opens the shared "Panel-RequesterCode" code-entry panel for three kinds of code and routes the
 * result back. Each open method disables the finger-gesture object and sends a Hashtable naming
 * this object ("Go"), the callback method to call ("Func") and the expected code ("Code"). The
 * matching done method re-enables gestures and forwards the bool result to the scene's GUI object.
 * The done methods use the fingerGestures field that an open method stored, so an open must come
 * first.
 */
using System;
using System.Collections;
using UnityEngine;

public class CBridge : MonoBehaviour
{
	/// <summary>
	/// Set by whichever open method ran last; the done callbacks reuse it to turn gestures back on.
	/// </summary>
	private GameObject fingerGestures;

	/// <summary>
	/// Prison variant: it uses the "!!"-prefixed gesture object and a fixed code instead of a
	/// caller-supplied one.
	/// </summary>
	public virtual void openPrisonDoorCodePanel()
	{
		fingerGestures = GameObject.Find("!!FingerGestureObj");
		fingerGestures.SetActive(false);
		var codePanelVars = new Hashtable() {
			{ "Go", gameObject },
			{ "Func", "prisonDoorCodePanelDone" },
			{ "Code", "4829" }
		};
		GameObject.Find("Panel-RequesterCode").SendMessage("open", codePanelVars);
	}

	/// <summary>
	/// Sends the result to "!!initGUI". On success it also stores 15 under the Gadget_number key.
	/// </summary>
	public virtual void prisonDoorCodePanelDone(bool correct)
	{
		fingerGestures.SetActive(true);
		GameObject initGUI = GameObject.Find("!!initGUI");
		initGUI.SendMessage("codeFromPrisonDoorDone", correct);
		if (correct)
		{
			PlayerPrefs.SetInt("Gadget_number", 15);
		}
	}

	/// <summary>
	/// Scene variant: the code comes from the caller, and the result goes to "_GUI" as
	/// codeFromDoorDone.
	/// </summary>
	public virtual void openDoorCodePanel(string code)
	{
		fingerGestures = GameObject.Find("_FingerGestureObj");
		fingerGestures.SetActive(false);
		var codePanelVars = new Hashtable() {
			{ "Go", gameObject },
			{ "Func", "doorCodePanelDone" },
			{ "Code", code }
		};
		GameObject.Find("Panel-RequesterCode").SendMessage("open", codePanelVars);
	}

	public virtual void doorCodePanelDone(bool correct)
	{
		fingerGestures.SetActive(true);
		GameObject gui = GameObject.Find("_GUI");
		gui.SendMessage("codeFromDoorDone", correct);
	}

	/// <summary>
	/// Same flow as openDoorCodePanel, but the result reaches "_GUI" as digitCodeDoneMenu.
	/// </summary>
	public virtual void openDigitCodePanel(string code)
	{
		fingerGestures = GameObject.Find("_FingerGestureObj");
		fingerGestures.SetActive(false);
		var codePanelVars = new Hashtable() {
			{ "Go", gameObject },
			{ "Func", "digitCodePanelDone" },
			{ "Code", code }
		};
		GameObject.Find("Panel-RequesterCode").SendMessage("open", codePanelVars);
	}

	public virtual void digitCodePanelDone(bool correct)
	{
		fingerGestures.SetActive(true);
		GameObject gui = GameObject.Find("_GUI");
		gui.SendMessage("digitCodeDoneMenu", correct);
	}
}
