/*
 * Opens a code panel for a caller named in the hashtable and answers it by SendMessage: true when
 * the panel reports the correct code, false after the off button closes the panel.
 */
using System.Collections;
using UnityEngine;

public class RequesterCode : MonoBehaviour
{
	public CodingButtonsMainScript codePanel;

	private GameObject go;

	private string func;

	public virtual void open(Hashtable codePanelVars)
	{
		go = (GameObject)codePanelVars["Go"];
		func = (string)codePanelVars["Func"];
		codePanel.gameObject.SetActive(true);
		codePanel.SetCorrectCode((string)codePanelVars["Code"], codeCorrect);
		// Unsubscribing first stops repeated opens from attaching codeOff twice.
		CodingButtonsButtonOff.ClickButtonOffEvent -= codeOff;
		CodingButtonsButtonOff.ClickButtonOffEvent += codeOff;
	}

	public virtual void codeCorrect()
	{
		done(true);
	}

	public virtual void codeOff()
	{
		codePanel.gameObject.SetActive(false);
		done(false);
	}

	public virtual void done(bool correct)
	{
		CodingButtonsButtonOff.ClickButtonOffEvent -= codeOff;
		go.SendMessage(func, correct);
	}
}
