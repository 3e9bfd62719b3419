/*
 * Handles the Escape key, which Unity raises for the Android back button, and ignores it while a
 * level is loading. On build index 0 with quitOnLevel0 set, it quits the app. Otherwise it sends
 * callFunc to callGO when both are set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AndroidBackKey : MonoBehaviour
{
	public string callFunc;

	public GameObject callGO;

	public bool quitOnLevel0;

	public AndroidBackKey()
	{
		callFunc = string.Empty;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !Application.isLoadingLevel)
		{
			if (quitOnLevel0 && SceneManager.GetActiveScene().buildIndex == 0)
			{
				Application.Quit();
				return;
			}
			if (callGO != null && callFunc != string.Empty)
			{
				callGO.SendMessage(callFunc);
			}
		}
	}
}
