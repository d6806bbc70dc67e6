using UnityEngine;

public class RCCReset_Scene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Releasing R reloads the level that is currently loaded.
		if(Input.GetKeyUp(KeyCode.R))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
