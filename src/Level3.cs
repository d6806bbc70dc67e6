using UnityEngine;

/// <summary>
/// The level's objectives that depend on whether the player is driving.
/// </summary>
public class Level3 : MonoBehaviour {

	public bool isInCar;
}
