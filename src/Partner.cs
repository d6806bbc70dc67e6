/*
 * Moves a companion over the NavMesh between RandamPositions. It stops with the Stop animation on
 * arrival; once the player is more than 10 units away, it waits two seconds and heads for a random
 * point. While rob is set, it instead runs along world back by 0.1 units per frame. Each GetHit
 * takes one Health. At zero the companion plays Die, halts, disables both audio listeners and then
 * freezes time through the mission-failed animator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Partner : MonoBehaviour {


	private NavMeshAgent navMeshAgent;
    public Transform Point;
    public Transform[] RandamPositions;
    private NavMeshPath path;
	public int index;
    public bool once;
	public bool rob;
	public Transform robDestination;
	public int Health;
   
	public Transform player;
    public Transform MissionFaild;
	private bool die = false;
	public Transform mainAudioSourcePlayer;
	public Transform mainAudioSourceCar;

	void Start () {

		navMeshAgent = GetComponent<NavMeshAgent>();
		path = new NavMeshPath ();
	}
	
	// Update is called once per frame
	void Update () {

		if (!die) {

			if (!rob) {

				// Setting die makes every later frame skip this block, so Missionfailed runs only
				// once.
				if (Health <= 0) {
					die = true;
					navMeshAgent.speed = 0;
					GetComponent<Animator> ().SetBool ("Die", true);
					GetComponent<Animator> ().SetBool ("Run", false);
					GetComponent<Animator> ().SetBool ("Stop", false);
					Missionfailed ();
				}

				// Re-issued every frame; the target changes only when FollowDelay picks a new
				// index.
				navMeshAgent.SetDestination (RandamPositions [index].position);

				// Arrived means no pending path, within stopping distance, and either no path or
				// no velocity; a partner already stopped (speed 0) is not armed again.
				if (!navMeshAgent.pathPending) {
					if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance) {
						if (navMeshAgent.speed != 0 && (!navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude == 0f)) {
							GetComponent<Animator> ().SetBool ("Run", false);
							GetComponent<Animator> ().SetBool ("Stop", true);
							once = true;
							navMeshAgent.speed = 0;
						}
					}
				}

				if (navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude != 0f) {
					if (once) {
						if (Vector3.Distance (player.position, transform.position) > 10) {
						
							StartCoroutine (FollowDelay ());
							once = false;

						}
					}
				}
			} else {
				GetComponent<Animator> ().SetBool ("Run", true);
				GetComponent<Animator> ().SetBool ("Stop", false);
				transform.position += Vector3.back * 0.1f;
			}
		}
	}

	public void setPoint()
	{
		transform.position = Point.position;
	}


	IEnumerator FollowDelay()
	{
		yield return new WaitForSeconds (2);

		GetComponent<Animator> ().SetBool ("Run", true);
		GetComponent<Animator> ().SetBool ("Stop", false);
		// The integer Random.Range excludes its upper bound, so index stays within 0..Length-1. It
		// may pick the current point again.
		index = Random.Range (0, RandamPositions.Length);
		// Restoring speed 4 also re-arms the arrival check above, which skips an agent whose speed
		// is 0.
		navMeshAgent.speed = 4;
		StopCoroutine (FollowDelay ());
	}

	public void GetHit()
	{
		Health -= 1;
		GetComponent<Animator> ().SetTrigger ("PartnerGetHit");
	}

	public void Missionfailed()
	{
		mainAudioSourcePlayer.GetComponent<AudioListener> ().enabled=false;
		mainAudioSourceCar.GetComponent<AudioListener> ().enabled=false;

		StartCoroutine (stopGame());
	}

	IEnumerator stopGame()
	{
		yield return new WaitForSeconds(2);
		MissionFaild.GetComponent<Animator> ().SetTrigger ("PauseFarword");
		yield return new WaitForSeconds(2);
		// Both waits use scaled time, so they must finish before timeScale is zeroed. The trigger
		// gets two seconds to play before the freeze.
		Time.timeScale = 0;
	}
}
