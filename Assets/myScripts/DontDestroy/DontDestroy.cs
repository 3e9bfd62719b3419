/*
 * Marks its GameObject to survive scene loads from the first frame it runs.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	public virtual void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
}
