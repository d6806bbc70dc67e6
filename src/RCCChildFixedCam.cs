using UnityEngine;

public class RCCChildFixedCam : MonoBehaviour {

    /// <summary>
    /// Not shown in the Inspector, so it must be assigned from code.
    /// </summary>
    [HideInInspector]public Transform player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns to face the player every frame.
        transform.LookAt(player);
	}
}
