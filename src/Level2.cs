using UnityEngine;

/// <summary>
/// The level's objectives: the mission is complete once the last police officer has died and gone,
/// and failed when the player dies.
/// </summary>
public class Level2 : MonoBehaviour {

	// Set by each officer just before it goes.
	public bool WaitForDiePolice;
	public GameObject MissionComplete;
	public Transform MissionFaild;
	bool lastPoliceDying;

	void Update () {
		// The last officer's death is heard once; the panel shows once it has gone.
		if (lastPoliceDying && WaitForDiePolice) {
			MissionComplete.SetActive (true);
			lastPoliceDying = false;
		}
	}

	public void PoliceDie (bool iAmLast) {
		if (iAmLast) {
			lastPoliceDying = true;
			// A flag left by an officer that went before does not count.
			WaitForDiePolice = false;
		}
	}

	public void Missionfailed () {
		MissionFaild.GetComponent<Animator> ().SetTrigger ("PauseFarword");
	}
}
