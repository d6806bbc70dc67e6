/*
 * When enabled, copies distance and height into the main camera's RCCCarCamera, if that component
 * exists.
 */
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour {

	public float distance = 10f;
	public float height = 5f;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		Camera ourCam = Camera.main;
		if(!ourCam)
			return;
		
		if(ourCam.GetComponent<RCCCarCamera>())
		{
			ourCam.GetComponent<RCCCarCamera>().distance = distance;
			ourCam.GetComponent<RCCCarCamera>().height = height;
			
		}
	}
}
