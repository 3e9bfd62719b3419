/*
 * Hides the object this component sits on by moving it to local y -5000.
 */
using UnityEngine;

public class Prisonintro : MonoBehaviour
{
	public virtual void exitPrisonIntro()
	{
		Vector3 current = gameObject.transform.localPosition;
		current.y = -5000;
		gameObject.transform.localPosition = current;
	}
}
