using UnityEngine;

/// <summary>
/// The first-person look on the player: while Active, the joystick's offsets turn and pitch the
/// player every frame.
/// </summary>
public class MSPFpsme : MonoBehaviour {

	public bool Active;
	// Degrees per second for each unit of joystick offset.
	public float lookSpeed = 3f;

	void Update () {
		if (Active) {
			Player player = GetComponent<Player> ();
			Vector3 look = transform.eulerAngles;
			transform.eulerAngles = new Vector3 (look.x - player.deltaY * lookSpeed * Time.deltaTime, look.y + player.deltaX * lookSpeed * Time.deltaTime, 0);
		}
	}

	/// <summary>
	/// Turns the player this many degrees about y.
	/// </summary>
	public void IncreamentY (float value) {
		transform.Rotate (new Vector3 (0, value, 0));
	}

	/// <summary>
	/// Levels the view, keeping the heading.
	/// </summary>
	public void BackToZero () {
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
	}
}
