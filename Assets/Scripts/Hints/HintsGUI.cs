/*
 * Button-side relay that turns each button press into the method of the same name on the
 * persistent "Hints" object. For helperClicked it passes the current scene name as the hint id.
 * "Hints" must exist, because no null check is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HintsGUI : MonoBehaviour
{
	public virtual void hints2()
	{
		GameObject.Find("Hints").SendMessage("hints2");
	}

	public virtual void hints5()
	{
		GameObject.Find("Hints").SendMessage("hints5");
	}

	public virtual void hintsClose()
	{
		GameObject.Find("Hints").SendMessage("hintsClose");
	}

	public virtual void helperClicked()
	{
		GameObject.Find("Hints").SendMessage("helperClicked", SceneManager.GetActiveScene().name);
	}

	public virtual void hintsRequesterYes()
	{
		GameObject.Find("Hints").SendMessage("hintsRequesterYes");
	}

	public virtual void hintsRequesterNo()
	{
		GameObject.Find("Hints").SendMessage("hintsRequesterNo");
	}
}
