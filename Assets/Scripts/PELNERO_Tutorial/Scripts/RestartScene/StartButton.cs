/*
 * On click, waits one second, then loads the scene whose build index is saved under the
 * Yacht_Scene preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : ButtonClickScript
{
    public override void Click()
    {
        Invoke("LoadScene",1f);
    }

    private void LoadScene()
    {
        string sceneKey = PrefNames.Yacht_Scene.ToString();
        // Without a saved value, build index 25 is used.
        var savedScene = PlayerPrefs.HasKey(sceneKey) ? PlayerPrefs.GetInt(sceneKey) : 25;
        SceneManager.LoadScene(savedScene);
    }
}
