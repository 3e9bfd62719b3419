/*
 * Runs the main menu, stage and level-select menus, in-game menu, hint requester and hint purchase
 * menus. The current screen is kept in the string activeMenu. clicked(id) reads that string to
 * decide what a button index means, whether that is loading a scene by build index or name, or
 * relaying a choice to the "Hints" object. setMenu switches between the four navigation menus, and
 * hideMenus turns everything off before a scene load or overlay. All menu fields must be assigned,
 * because only stageBG is null-checked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScript.Lang;

public class MenuGUIController : MonoBehaviour
{
	public GameObject mainMenu;

	public GameObject stageMenu;

	public GameObject levelMansionMenu;

	public GameObject levelHorrorMenu;

	public GameObject inGameMenu;

	public GameObject hintRequester;

	public GameObject IAPMenu;

	public GameObject stageBG;

	public string activeMenu;

	/// <summary>
	/// Read from the PlayerPrefs "Level" key only in showMainMenu. Until that has run it is 0, so
	/// Continue loads build index 1.
	/// </summary>
	private int lastLevel;

	private bool tempCursorPanelStatus;

	public MenuGUIController()
	{
		activeMenu = "None";
	}

	/// <summary>
	/// In the "main" scene the level-select background is found and hidden at start, so hideMenus
	/// can null-check it in other scenes.
	/// </summary>
	public virtual void Awake()
	{
		if (SceneManager.GetActiveScene().name == "main")
		{
			stageBG = GameObject.Find("FonLevelSelect");
			stageBG.SetActive(false);
		}
	}

	public virtual void showMainMenu()
	{
		lastLevel = PlayerPrefs.GetInt("Level");
		setMenu("Main");
	}

	public virtual void mmPlayButton()
	{
	}

	public virtual void mmLevelSelect()
	{
		setMenu("Stage");
	}

	public virtual void mmTutorial()
	{
		loadLevel("Tutorial");
	}

	public virtual void mmMore()
	{
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}

	public virtual void stageMansion()
	{
		setMenu("Mansion");
	}

	public virtual void stageHorror()
	{
		setMenu("Horror");
	}

	public virtual void stagePrison()
	{
	}

	public virtual void backFromStageMenu()
	{
		setMenu("Main");
	}

	public virtual void backFromLevelSelection()
	{
		setMenu("Stage");
	}

	public virtual void levelSelected(string levString)
	{
		int lev = UnityBuiltins.parseInt(levString);
	}

	/// <summary>
	/// Hides the four navigation menus and then shows the one named. An unknown name leaves all
	/// four hidden. The in-game, hint and purchase menus are not changed.
	/// </summary>
	public virtual void setMenu(string menu)
	{
		activeMenu = menu;
		mainMenu.SetActive(false);
		stageMenu.SetActive(false);
		levelMansionMenu.SetActive(false);
		levelHorrorMenu.SetActive(false);
		if (activeMenu == "Main")
		{
			mainMenu.SetActive(true);
		}
		if (activeMenu == "Stage")
		{
			stageMenu.SetActive(true);
		}
		if (activeMenu == "Mansion")
		{
			levelMansionMenu.SetActive(true);
		}
		if (activeMenu == "Horror")
		{
			levelHorrorMenu.SetActive(true);
		}
	}

	public virtual void showInGameMenu()
	{
		hideMenus();
		activeMenu = "InGame";
		inGameMenu.SetActive(true);
		inGameMenu.SendMessage("showMenu", -1);
	}

	/// <summary>
	/// The half-second delay runs before the menu opens. activeMenu changes only then, so clicks
	/// during the delay still go to the previous screen.
	/// </summary>
	public virtual IEnumerator showHintRequester()
	{
		yield return new WaitForSeconds(0.5f);
		activeMenu = "HintRequester";
		hintRequester.SetActive(true);
		hintRequester.SendMessage("showMenu", -1);
	}

	public virtual IEnumerator showHintPurchase()
	{
		yield return new WaitForSeconds(0.5f);
		activeMenu = "HintPurchase";
		IAPMenu.SetActive(true);
		IAPMenu.SendMessage("showMenu", -1);
	}

	public virtual void congratulationsScreenActive()
	{
		activeMenu = "Congrat";
	}

	/// <summary>
	/// Main id 0 resumes: a lastLevel of 0 loads index 1, 5 loads 5, and 14 or more is capped at
	/// 13. Mansion buttons load id + 2 (id 0 loads 2), and Horror buttons load id + 14 (id 0 loads
	/// 14). InGame: 0 closes the menu, 1 loads "main", 2 reloads the current scene.
	/// </summary>
	public virtual void clicked(int id)
	{
		if (activeMenu == "Main")
		{
			if (id == 0)
			{
				if (lastLevel == 0)
				{
					loadLevelNum(1);
				}
				else if (lastLevel < 14)
				{
					loadLevelNum(lastLevel);
				}
				else
				{
					loadLevelNum(13);
				}
			}
		}
		else if (activeMenu == "Mansion")
		{
			loadLevelNum(id + 2);
		}
		else if (activeMenu == "Horror")
		{
			loadLevelNum(id + 14);
		}
		else if (activeMenu == "InGame")
		{
			if (id == 0)
			{
				exitMenus();
			}
			if (id == 1)
			{
				loadLevel("main");
			}
			if (id == 2)
			{
				loadLevel(SceneManager.GetActiveScene().name);
			}
		}
		else if (activeMenu == "HintRequester")
		{
			// Closes the menus before relaying, so the Hints object's own requester handling runs
			// with this UI already gone.
			if (id == 0)
			{
				exitMenus();
				GameObject.Find("Hints").SendMessage("hintsRequesterYes");
			}
			else if (id == 1)
			{
				exitMenus();
				GameObject.Find("Hints").SendMessage("hintsRequesterNo");
			}
		}
		else if (activeMenu == "HintPurchase")
		{
			// 0 buys five hints and 1 buys two. Any id closes the menu.
			if (id == 0)
			{
				GameObject.Find("Hints").SendMessage("hints5");
			}
			if (id == 1)
			{
				GameObject.Find("Hints").SendMessage("hints2");
			}
			exitMenus();
		}
	}

	/// <summary>
	/// Each scene load hides every menu first, so no overlay stays active across the load.
	/// </summary>
	public virtual void loadLevel(string name)
	{
		exitMenus();
		SceneManager.LoadScene(name);
	}

	public virtual void loadLevelNum(int num)
	{
		exitMenus();
		SceneManager.LoadScene(num);
	}

	public virtual void exitMenus()
	{
		activeMenu = "None";
		hideMenus();
	}

	public virtual void hideMenus()
	{
		if (stageBG != null)
		{
			stageBG.SetActive(false);
		}
		mainMenu.SetActive(false);
		stageMenu.SetActive(false);
		levelMansionMenu.SetActive(false);
		levelHorrorMenu.SetActive(false);
		inGameMenu.SetActive(false);
		hintRequester.SetActive(false);
		IAPMenu.SetActive(false);
	}
}
