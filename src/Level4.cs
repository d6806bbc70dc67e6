using UnityEngine;
using System.Collections;

/// <summary>
/// The level's objectives: hitting a police car fails the mission.
/// </summary>
public class Level4 : MonoBehaviour {

	public Transform MissionFaild;

	/// <summary>
	/// Plays the failure panel, then freezes time two seconds later.
	/// </summary>
	public IEnumerator MissiionFailed2 () {
		MissionFaild.GetComponent<Animator> ().SetTrigger ("PauseFarword");
		yield return new WaitForSeconds (2);
		Time.timeScale = 0;
	}
}
