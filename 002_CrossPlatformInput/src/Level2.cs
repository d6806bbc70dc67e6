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
	bool lastPoliceHeard;

	void Update () {
		// The last officer is heard every frame while it dies; the panel shows once it is no longer
		// heard and has gone, so a flag left by an officer that went before does not count.
		if (lastPoliceDying && WaitForDiePolice && !lastPoliceHeard) {
			MissionComplete.SetActive (true);
			lastPoliceDying = false;
		}
		lastPoliceHeard = false;
	}

	public void PoliceDie (bool iAmLast) {
		if (iAmLast)
			lastPoliceDying = lastPoliceHeard = true;
	}

	public void Missionfailed () {
		MissionFaild.GetComponent<Animator> ().SetTrigger ("PauseFarword");
	}
}
