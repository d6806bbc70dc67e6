using UnityEngine;

/// <summary>
/// Both methods are empty, so this component has no runtime behaviour.
/// </summary>
public class RCCWheel_Camera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
