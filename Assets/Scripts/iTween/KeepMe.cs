/*
 * Keeps one persistent object per name. The first object to wake takes the name in renameTo and
 * survives scene loads; any later copy destroys itself because the name is already taken. The
 * object must not already carry that name, or Find returns the object itself and it destroys
 * itself.
 */
using UnityEngine;

public class KeepMe : MonoBehaviour
{
	public string renameTo;

	public KeepMe()
	{
		renameTo = string.Empty;
	}

	public virtual void Awake()
	{
		if (renameTo == string.Empty)
		{
			Debug.LogError("RenameTo is NOT set in gameObject: " + gameObject.name);
			return;
		}
		if (GameObject.Find(renameTo) == null)
		{
			gameObject.name = renameTo;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
