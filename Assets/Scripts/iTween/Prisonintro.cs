using UnityEngine;

public class Prisonintro : MonoBehaviour
{
	public virtual void exitPrisonIntro()
	{
		int y = -5000;
		Vector3 current = gameObject.transform.localPosition;
		current.y = y;
		gameObject.transform.localPosition = current;
	}
}
