/*
 * Starts the MissiionFailed2 coroutine of the Level4 on levelObjectves when this body hits a
 * PoliceCar-tagged collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour {

	public Transform levelObjectves;

	void OnCollisionEnter (Collision collision) {
		if (collision.collider.tag == "PoliceCar") {
			StartCoroutine (levelObjectves.GetComponent<Level4> ().MissiionFailed2 ());
		}
	}
	
	
}
