/*
 * Runs the opening cut scene: two NPCs walk forward every frame while a coroutine times the steps
 * (police car, its camera, its drive and siren), then hands control to the car and gameplay UI and
 * disables itself.
 */
using UnityEngine;
using System.Collections;


public class CutScene1 : MonoBehaviour {	
	//NPC
	public Transform gangstar;
	public Transform kidnaped;
	public Transform ChangeToCar;
	
	public GameObject oGangstar;
	public GameObject oUI;
	public GameObject oKidnaped;
	public Transform policeCar;
	public GameObject policeCarCam;
	public GameObject policeSiren;

	public float speed;
	public float CutSceneTime;

	//Final Cam
	public Transform car;
	public Transform scene1;
	bool isPoliceCarMoving;

	//pursue
	public GameObject policePursue;
	public float policePursueSpeed;

	public Transform block;

	void Start() {
		scene1.LookAt(car);
		oGangstar.SetActive(false);
		oUI.SetActive(false);
		oKidnaped.SetActive(false);

		StartCoroutine(stopTime());
	}
	void Update() {
		// Translate moves a fixed distance per frame, not scaled by Time.deltaTime, so walking
		// speed follows the frame rate.
		gangstar.Translate(0, 0, speed, Space.Self);
		kidnaped.Translate(0, 0, speed, Space.Self);
		if(isPoliceCarMoving){
			policeCar.Translate(0, 0, policePursueSpeed, Space.Self);
		}
	}

	public void Enable(){
		
	}

	//Stop Function

	IEnumerator stopTime(){
		yield return new WaitForSeconds(CutSceneTime);

		policeCar.gameObject.SetActive(true);

		yield return new WaitForSeconds(1);
		policeCarCam.SetActive(true);
		yield return new WaitForSeconds(1);
		isPoliceCarMoving = true;
		policeSiren.SetActive(true);
		yield return new WaitForSeconds(CutSceneTime);
		ChangeToCar.GetComponent<ChangeToCar>().useCar();
		oUI.SetActive(true);
		policePursue.SetActive(true);

		// Deactivating the object stops Update, but the coroutine still finishes this step, so the
		// Block call below runs.
		transform.gameObject.SetActive(false);
		block.GetComponent<Block>().IsInCarCheck();
	}
}
