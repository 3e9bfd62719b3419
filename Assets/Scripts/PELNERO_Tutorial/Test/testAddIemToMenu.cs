using UnityEngine;

public class testAddIemToMenu : MonoBehaviour {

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
