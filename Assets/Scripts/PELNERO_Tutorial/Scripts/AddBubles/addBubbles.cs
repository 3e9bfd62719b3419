using UnityEngine;

public class addBubbles : MonoBehaviour {

    void Awake()
    {

    }
	void Start () {
	
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}
}
