/*
 * On scene start, asks the "AdController" object to decide whether an ad is due. That object must
 * exist.
 */
using UnityEngine;

public class showAdOnNextSceneLoad : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject.Find("AdController").SendMessage("checkShowAdOnNextSceneLoad");
	}
}
