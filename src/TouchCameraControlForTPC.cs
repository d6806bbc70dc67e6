using UnityEngine;

/// <summary>
/// Turns the third-person camera about y by the drag while the controller is active.
/// </summary>
[System.Serializable]
public class TouchCameraControlForTPC {

	public enum ControllerActiveForTPC { ACTIVE, DEACTIVE }
	public ControllerActiveForTPC controllerActiveForTPC = ControllerActiveForTPC.DEACTIVE;
	public Transform camera;
	// Degrees for each unit of drag.
	public float rotationSpeed = 5f;
	float rotationY;

	public void Controller () {
		if (controllerActiveForTPC == ControllerActiveForTPC.ACTIVE)
			rotationY = Input.GetAxis ("Mouse X") * rotationSpeed;
		else
			rotationY = 0;
	}

	public void CompleteRotation () {
		camera.Rotate (new Vector3 (0, rotationY, 0));
	}
}
