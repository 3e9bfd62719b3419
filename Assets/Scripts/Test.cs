/*
 * Test buttons: one loads the Prison scene, the other sends prisonGameOver to the yacht-ads panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Test:MonoBehaviour
{
	public void testButton(){
		SceneManager.LoadScene("Prison");
	}

	public void testButton2(){
		GameObject.Find("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
	}


}
