/*
 * Each frame this hides carBtn, then casts a ray toward the player from one unit above this
 * object, limited to col's sphere radius. A hit on a Ganstar-tagged collider shows the button
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeerToCar : MonoBehaviour {

	public Transform player;
	public Transform col;
	public Button carBtn;
	public bool InsideCar = false;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		carBtn.gameObject.SetActive (false);
		Vector3 direction = player.transform.position - transform.position;
		RaycastHit hit;
		if (Physics.Raycast (transform.position + transform.up, direction.normalized, out hit, col.GetComponent<SphereCollider>().radius)) {
			if (hit.collider.tag == "Ganstar") {
				carBtn.gameObject.SetActive (true);
				InsideCar = true;
			}
		}
	}
}
