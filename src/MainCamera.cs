/*
 * Switches the player between third-person and first-person views. While isActionRound is set,
 * Update eases the camera's local position toward SwitchPos or BackPos and sets the controllers,
 * bodies, joysticks, panel, jump button and field of view to match SwitchCam. SwitchToFirstPerson
 * flips SwitchCam. getOutsideCar flips it only when it is already true, and also calls the
 * Player's own switch. ActiveThirdPersonCamMove turns touch orbiting on, and
 * deactiveThirdPersonCamMove turns it off so that Update slerps the rotation back to zero. All of
 * this pauses while the player's FpsWeapons is loading or Player.StopJump is set.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MainCamera : MonoBehaviour {

	public bool SwitchCam = false;
	public Vector3 SwitchPos;
	public Vector3 BackPos;
	public float speed;

	public GameObject ThirdPersonController;
	public GameObject FirstPersonController;

	public GameObject ThirdPersonBody;
	public GameObject FpsHands;
	public GameObject ThirdPersonGun;

	public GameObject FpsPanel;

	public Transform player;

	public GameObject JoyStick;
	public GameObject FpsJoyStick;
	public GameObject ThirdPersonPanel;

	public bool camBackRot;
	public bool RotatThirdPerson;
	public bool isActionRound;
    public GameObject Jump;

	[SerializeField]
    public TouchCameraControlForTPC touchCameraControlForTPC = new TouchCameraControlForTPC ();
	public float smooth=2.0f;

	void Start () {
	}

	void Update () {

		// The player object must carry both FpsWeapons and Player. While either gate is on, the
		// camera neither moves nor toggles views.
		if (!player.GetComponent<FpsWeapons> ().isLoadingWeapon
		    && !player.GetComponent<Player>().StopJump) 
		{
			if (RotatThirdPerson) {
				touchCameraControlForTPC.Controller ();
				touchCameraControlForTPC.CompleteRotation ();
			}

			if (isActionRound) {
				if (SwitchCam) {
					// MoveTowards never overshoots. At speed 5 and 0.02 s per frame the camera
					// advances at most 0.1 units and stops exactly on SwitchPos.
					float step = speed * Time.deltaTime;
					transform.localPosition = Vector3.MoveTowards (transform.localPosition,
					                                              SwitchPos,
					                                              step);

					// These objects are set on every frame, not only on a change, so the view
					// keeps matching SwitchCam for as long as it holds.
					ThirdPersonController.SetActive (false);
					FirstPersonController.SetActive (true);

					ThirdPersonBody.SetActive (false);
					FpsHands.SetActive (true);

					ThirdPersonGun.SetActive (false);

					JoyStick.SetActive (false);
					FpsJoyStick.SetActive (true);

					ThirdPersonPanel.SetActive (false);

                    Jump.SetActive(false);
					GetComponent<Camera> ().fieldOfView = 30;
					

				} else {
					float step = speed * Time.deltaTime;
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, 
					                                              BackPos, 
					                                              step);

					ThirdPersonController.SetActive (true);
					FirstPersonController.SetActive (false);

					ThirdPersonBody.SetActive (true);
					FpsHands.SetActive (false);

					ThirdPersonGun.SetActive (true);

					JoyStick.SetActive (true);
					FpsJoyStick.SetActive (false);

					ThirdPersonPanel.SetActive (true);

                    Jump.SetActive(true);
					GetComponent<Camera> ().fieldOfView = 60;
				}

				if (camBackRot) {
					Quaternion finalRotation = Quaternion.Euler (0, 0, 0);
					// Slerp by deltaTime*smooth covers a fraction of the remaining angle each
					// frame, so the camera settles toward zero rotation gradually instead of
					// snapping.
					transform.localRotation = Quaternion.Slerp (transform.localRotation, finalRotation, Time.deltaTime * smooth);
				}


			}
		}
	}

	public void getOutsideCar()
	{
		if (SwitchCam) {
			SwitchToFirstPerson ();
			player.GetComponent<Player> ().SwitchToFirstPerson ();
		}
	}

	public void SwitchToFirstPerson()
	{
		if (SwitchCam) {
			SwitchCam = false;
			// Only leaving first person resets the Player to IDLE. Entering it changes nothing on
			// the Player here.
			player.GetComponent<Player> ().playerState = Player.PlayerState.IDLE;

		} else {
			SwitchCam = true;

		}
	}

	public void ActiveThirdPersonCamMove()
	{
		camBackRot = false;
		touchCameraControlForTPC.controllerActiveForTPC = TouchCameraControlForTPC.ControllerActiveForTPC.ACTIVE;
		player.GetComponent<Player> ().RoatateThirdPerson = true;
		RotatThirdPerson = true;
	}

	public void deactiveThirdPersonCamMove()
	{
		camBackRot = true;
		touchCameraControlForTPC.controllerActiveForTPC = TouchCameraControlForTPC.ControllerActiveForTPC.DEACTIVE;
		player.GetComponent<Player> ().RoatateThirdPerson = false;
		RotatThirdPerson = false;
	}
}
