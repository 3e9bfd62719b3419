/*
 * Stores the player's hint count in ObscuredPrefs under "h" and runs the hint, purchase, loading
 * and Prison intro panels. Each panel is shown by moving it to local y 0 and hidden by moving it
 * to y -5000. While a modal panel is up the finger-gesture object is turned off. helperClicked is
 * the entry point: it opens the requester when hints remain, the purchase panel when none do, or
 * shows a repeated Prison hint for free. hintsRequesterYes tells the scene GUI to show the hint
 * and spends one hint. In the "Prison" scene, objects with "!!" names are used; other scenes use
 * "_" names.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hints : MonoBehaviour
{
	[NonSerialized]
	public static GameObject myHintButton;

	public int hints;

	/// <summary>
	/// Found again after each level load by OnLevelWasLoaded, because the gesture object has a
	/// different name in each scene.
	/// </summary>
	public GameObject fingerGestures;

	/// <summary>
	/// The hint id last paid for. In Prison, asking for it again skips the cost.
	/// </summary>
	private string lastHint;

	private string askHint;

	private bool use1Hint;

	static Hints()
	{
		myHintButton = null;
	}

	public Hints()
	{
		lastHint = string.Empty;
		askHint = string.Empty;
		use1Hint = true;
	}

	/// <summary>
	/// Loads the saved count before the first yield. Caching the panel one second later gives the
	/// scene's UI time to exist.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if (ObscuredPrefs.HasKey("h"))
		{
			hints = ObscuredPrefs.GetInt("h");
		}
		yield return new WaitForSeconds(1f);
		myHintButton = GameObject.Find("Panel-Hints");
	}

	public virtual void OnLevelWasLoaded()
	{
		if (SceneManager.GetActiveScene().name == "Prison")
		{
			fingerGestures = GameObject.Find("!!FingerGestureObj");
		}
		else
		{
			fingerGestures = GameObject.Find("_FingerGestureObj");
		}
	}

	/// <summary>
	/// Shown: the panel moves on screen and gestures are turned off. Hidden: the panel moves to
	/// -5000 and gestures are turned back on.
	/// </summary>
	public virtual void showHidePurchase(bool show)
	{
		GameObject obj = GameObject.Find("Panel-Purchase");
		if (show)
		{
			Vector3 current = obj.transform.localPosition;
			current.y = 0;
			obj.transform.localPosition = current;
			setFingerGestures(false);
		}
		else
		{
			Vector3 current = obj.transform.localPosition;
			current.y = -5000;
			obj.transform.localPosition = current;
			setFingerGestures(true);
		}
	}

	/// <summary>
	/// The purchase request goes as a BuyProductID message to another component on this object. The
	/// panel closes at once, without waiting for the result.
	/// </summary>
	public virtual void hints2()
	{
		gameObject.SendMessage("BuyProductID", "com.dormeza.escape.2hints");
		afterInitPurchase();
	}

	public virtual void hints5()
	{
		gameObject.SendMessage("BuyProductID", "com.dormeza.escape.5hints");
		afterInitPurchase();
	}

	public virtual void afterInitPurchase()
	{
		showHidePurchase(false);
	}

	/// <summary>
	/// Called with the number of hints bought. It saves them, asks AdController (if present) to
	/// disable ads, and then opens the requester with the new count.
	/// </summary>
	public virtual void updateHints(int hintsPurchased)
	{
		addHints(hintsPurchased);
		GameObject controller = GameObject.Find("AdController");
		if (controller != null)
		{
			controller.SendMessage("disableAds");
		}
		showHintsRequester();
	}

	/// <summary>
	/// Saves on every change so the count in ObscuredPrefs always matches the field.
	/// </summary>
	public virtual void addHints(int num)
	{
		hints += num;
		ObscuredPrefs.SetInt("h", hints);
		ObscuredPrefs.Save();
	}

	public virtual void hintsPurchased(string purchaseItem)
	{
	}

	public virtual void fbButton()
	{
		GameObject.Find("tsFacebook").SendMessage("fbButton");
		showHidePurchase(false);
	}

	public virtual void twButton()
	{
		GameObject.Find("tsFacebook").SendMessage("twButton");
		showHidePurchase(false);
	}

	public virtual IEnumerator showHideHelper(bool show)
	{
		GameObject obj = GameObject.Find("Panel-Hints");
		if (show)
		{
			// Yielding a plain value resumes the coroutine on the next frame before the panel is
			// moved.
			yield return !Application.isLoadingLevel;
			Vector3 current = obj.transform.localPosition;
			current.y = 0;
			obj.transform.localPosition = current;
		}
		else
		{
			Vector3 current = obj.transform.localPosition;
			current.y = -5000;
			obj.transform.localPosition = current;
		}
	}

	/// <summary>
	/// Ignored while a level is loading. For example, in Prison with lastHint "Prison", a click
	/// with param "Prison" sets use1Hint false and goes straight to hintsRequesterYes, which shows
	/// the hint without spending one. In any other scene, each click goes through the requester or
	/// the purchase panel.
	/// </summary>
	public virtual void helperClicked(string param)
	{
		if (!Application.isLoadingLevel)
		{
			use1Hint = true;
			if (SceneManager.GetActiveScene().name == "Prison" && param == lastHint)
			{
				use1Hint = false;
			}
			askHint = param;
			if (use1Hint)
			{
				if (hints > 0)
				{
					showHintsRequester();
				}
				else
				{
					showHidePurchase(true);
				}
			}
			else
			{
				hintsRequesterYes();
			}
		}
	}

	public virtual void showHintsRequester()
	{
		GameObject obj = GameObject.Find("Panel-HintsRequester");
		Vector3 current = obj.transform.localPosition;
		current.y = 0;
		obj.transform.localPosition = current;
		// Builds the plural text, then swaps it for the singular text when exactly one hint is
		// left.
		string labelText = "You have " + hints + " hints\nDo you\nwant to use one now?";
		if (hints == 1)
		{
			labelText = "You have one hint\nDo you\nwant to use it now?";
		}
		setLabelText("Label-HintsRequester", labelText);
		setFingerGestures(false);
	}

	public virtual void closeHintsRequester()
	{
		GameObject obj = GameObject.Find("Panel-HintsRequester");
		Vector3 current = obj.transform.localPosition;
		current.y = -5000;
		obj.transform.localPosition = current;
		setFingerGestures(true);
	}

	public virtual void hintsRequesterYes()
	{
		if (SceneManager.GetActiveScene().name == "Prison")
		{
			GameObject.Find("!!initGUI").SendMessage("tsShowHint");
		}
		else
		{
			GameObject.Find("_GUI").SendMessage("tsShowHint");
		}
		// Hints are only deducted, and lastHint only recorded, when the hint was paid for. A free
		// repeat leaves both as they were.
		if (use1Hint)
		{
			lastHint = askHint;
			hints--;
			ObscuredPrefs.SetInt("h", hints);
			ObscuredPrefs.Save();
		}
		closeHintsRequester();
	}

	public virtual void hintsRequesterNo()
	{
		Debug.Log("hintsRequesterNo");
		closeHintsRequester();
	}

	/// <summary>
	/// Shows the loading panel and polls every 0.2 seconds until the active build index is no
	/// longer lev. After 3 seconds of real time it sets lev to 9999 to end the loop anyway. It then
	/// tweens the panel to y -1000 over 2 seconds and, 0.5 seconds after that tween, parks it at
	/// -5000.
	/// </summary>
	public virtual IEnumerator loading(int lev)
	{
		GameObject obj = GameObject.Find("Panel-loading");
		Vector3 current = obj.transform.localPosition;
		current.y = 0;
		obj.transform.localPosition = current;
		float mytimer = Time.realtimeSinceStartup + 3f;
		while (SceneManager.GetActiveScene().buildIndex == lev)
		{
			yield return new WaitForSeconds(0.2f);
			if (Time.realtimeSinceStartup > mytimer)
			{
				lev = 9999;
			}
		}
		iTween.MoveTo(obj, iTween.Hash("y", -1000, "time", 2f, "islocal", true, "easetype", "easeoutcubic"));
		yield return new WaitForSeconds(2.5f);
		Vector3 current2 = GameObject.Find("Panel-loading").transform.localPosition;
		current2.y = -5000;
		GameObject.Find("Panel-loading").transform.localPosition = current2;
	}

	/// <summary>
	/// The PlayerPrefs flag "ghf" grants one extra hint only the first time the intro is shown.
	/// After that the intro just pops in, scaling from 0.1 to full size.
	/// </summary>
	public virtual void prisonIntro()
	{
		if (!PlayerPrefs.HasKey("ghf"))
		{
			PlayerPrefs.SetInt("ghf", 1);
			hints++;
			ObscuredPrefs.SetInt("h", hints);
			ObscuredPrefs.Save();
		}
		GameObject obj = GameObject.Find("Panel-PrisonIntro");
		Vector3 current = obj.transform.localPosition;
		current.y = 0;
		obj.transform.localPosition = current;
		obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		iTween.ScaleTo(obj, iTween.Hash("x", 1, "y", 1, "time", 1f, "islocal", true, "easetype", "easeoutback"));
	}

	public virtual void exitPrisonIntro()
	{
		GameObject obj = GameObject.Find("Panel-PrisonIntro");
		Vector3 current = obj.transform.localPosition;
		current.y = -5000;
		obj.transform.localPosition = current;
	}

	public virtual void disableBanner()
	{
	}

	/// <summary>
	/// Null-checked because fingerGestures is only set once a level has loaded.
	/// </summary>
	public virtual void setFingerGestures(bool enable)
	{
		if (fingerGestures != null)
		{
			fingerGestures.SetActive(enable);
		}
	}

	/// <summary>
	/// Closes both modal panels. Each one turns gestures back on.
	/// </summary>
	public virtual void hintsClose()
	{
		showHidePurchase(false);
		closeHintsRequester();
	}

	public virtual void setLabelText(string objectName, string myText)
	{
		GameObject labelObject = GameObject.Find(objectName);
		UILabel labelControl = labelObject.GetComponent<UILabel>();
		labelControl.text = myText;
	}
}
