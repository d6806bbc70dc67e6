using UnityEngine;

/// <summary>
/// A block on the road that stands while the player is on foot and is lifted once the player is
/// in the car.
/// </summary>
public class Block : MonoBehaviour {

	public GameObject player;

	/// <summary>
	/// The player's GameObject is off while driving.
	/// </summary>
	public void IsInCarCheck () {
		gameObject.SetActive (player.activeSelf);
	}
}
