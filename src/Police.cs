/*
 * Controls a police officer as a state machine that Update evaluates every frame. First a raycast
 * toward the player sets insideRedius, then the branch for enemyState runs: patrol, idle and spin,
 * chase, react to a hit, or die. Coroutines handle the timed changes of state. GetShoot fires at
 * the player over and over while the player is in range. Other code puts the officer into GET_HIT,
 * and a car collision puts it into DIE.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Police : MonoBehaviour
{
	public enum EnemyState { PATROLLING, ACTION, GET_HIT,IDLE,EMPTY,CHANGE,DIE}
	public EnemyState enemyState;
	NavMeshAgent navMeshAgent;
	public Transform Point;
	public Transform[] PatrollingPoints;
	NavMeshPath path;
	public int index;
	public float IdleTime;
	public float TurnTime;
	public string[] HashString;
	/// <summary>
	/// Start fills HashIDs[i] from HashString[i] for i 0 to 9, so both arrays need ten entries.
	/// </summary>
	public int[] HashIDs;
	public bool leftOrRight;

	public bool Turn=false;
	public float directionSpeed;

	public Transform player;
	public float distance;
	public float distanceFromPlayer;
	public float gunSparkTime;
	public GameObject Spark;
	public int health;

	public AudioClip shootSound;
	public Transform audioSource;

	//Change Postion
	public Transform col;
	public bool insideRedius;
	public bool HitFromFar;
	public bool die;
	public bool iAmLast;
	public Text txt;

	public Transform levelObjectives;
	IEnumerator shooting;
	bool removing;

	// Use this for initialization
	void Start()
	{
		navMeshAgent = GetComponent<NavMeshAgent>();
		path = new NavMeshPath();

		HashIDs[0] = Animator.StringToHash(HashString[0]);//PATROLLING
		HashIDs[1] = Animator.StringToHash(HashString[1]);//GET_HIT
		HashIDs[2] = Animator.StringToHash(HashString[2]);//IDLE
		HashIDs[3] = Animator.StringToHash(HashString[3]);//ACTION
		HashIDs[4] = Animator.StringToHash(HashString[4]);//PATROLLING_SPEED
		HashIDs[5] = Animator.StringToHash(HashString[5]);//ACTION_SPEED
		HashIDs[6] = Animator.StringToHash(HashString[6]);//DIE
		HashIDs[7] = Animator.StringToHash(HashString[7]);
		HashIDs[8] = Animator.StringToHash(HashString[8]);
		HashIDs[9] = Animator.StringToHash(HashString[9]);//FIRE

		// The first destination is replaced at once: the officer starts in ACTION, chasing the
		// player with the shooting loop already running.
		navMeshAgent.SetDestination( PatrollingPoints[index].position);
		enemyState = EnemyState.ACTION;
		navMeshAgent.SetDestination( player.position );
		GetComponent<Animator>().SetBool(HashIDs[7],true);
		StartCoroutine(shooting = GetShoot());
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 dir = player.transform.position - transform.position;
		RaycastHit hit;
		// The ray length is the SphereCollider radius on col, so the player counts as in range
		// only inside that sphere, and only while the ray finds them.
		insideRedius = false;
		if(Physics.Raycast(transform.position+transform.up,dir.normalized,out hit,col.GetComponent<SphereCollider>().radius))
		{
			// Only colliders named exactly Ganstar or Car1 count, so any other object that the ray
			// reaches first leaves insideRedius false.
			if(hit.collider.name=="Ganstar"||hit.collider.name=="Car1"){
				insideRedius = true;
			}
		}


		// Checked every frame, so DIE is entered again each frame after death until RemoveMe
		// destroys the object; the DIE branch acts on the first of them only.
		if(health<=0)
		{ 
			die = true;
			enemyState=EnemyState.DIE;
		}

		if (enemyState == EnemyState.PATROLLING)
		{
			if(insideRedius)
			{
				enemyState = EnemyState.ACTION;
				navMeshAgent.SetDestination( player.position );
				GetComponent<Animator>().SetBool(HashIDs[7],true);
				StartCoroutine(shooting = GetShoot());
			}

			//AI Movment
			if (!navMeshAgent.pathPending)
			{
				// The officer has arrived when the path is computed, within stopping distance, and
				// either has no path or stands still. The state then leaves PATROLLING, so onTurn
				// and WaitForIdle start once.
				if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
				{
					if (!navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude == 0f)
					{
						StartCoroutine(onTurn());
						StartCoroutine(WaitForIdle());
						enemyState = EnemyState.IDLE;
						//Anim
						GetComponent<Animator>().SetTrigger(HashIDs[2]);
					}
				}
			}
		}
		else if (enemyState == EnemyState.IDLE)
		{
			//Became 360
			if(Turn==true)
			{
				// Spins at directionSpeed degrees per second once onTurn has set Turn after
				// TurnTime.
				transform.Rotate(new Vector3(0, directionSpeed * Time.deltaTime, 0));
			}
		}
		else if (enemyState == EnemyState.ACTION)
		{
			//LookAt Target
			transform.LookAt(player.position);
			//Anim
			GetComponent<Animator>().SetTrigger(HashIDs[3]);
			GetComponent<Animator>().SetBool(HashIDs[4], false);
			GetComponent<Animator>().SetBool(HashIDs[5], true);

			//Enemy Stop Before Player
			if(Vector3.Distance(player.position,transform.position)<distanceFromPlayer)
			{
				GetComponent<Animator>().SetBool(HashIDs[8],false);
				GetComponent<Animator>().SetBool(HashIDs[7],false);
				GetComponent<NavMeshAgent>().speed = 0;
			}
			else
			{
				GetComponent<Animator>().SetBool(HashIDs[7],true);
				//If player Run
				if(Vector3.Distance(player.position,transform.position) > distanceFromPlayer+3)
				{
					//Speed up
					GetComponent<NavMeshAgent>().speed = 4;
					GetComponent<Animator>().SetBool(HashIDs[8],true);
				}
				else
				{
					GetComponent<NavMeshAgent>().speed = 1;
					GetComponent<Animator>().SetBool(HashIDs[8],false);
				}

				navMeshAgent.SetDestination( player.position );
			}
		}
		else if (enemyState == EnemyState.GET_HIT)
		{
			HitFromFar = true;

			GetComponent<Animator>().SetTrigger(HashIDs[1]);
			// Each hit costs 10, so health 100 dies on the tenth hit. Going back to ACTION makes
			// one GET_HIT flag count as one hit.
			health-=10;
			enemyState = EnemyState.ACTION;

		}
		else if (enemyState == EnemyState.CHANGE)
		{
			// leftOrRight flips the destination between points 0 and 1 on each CHANGE, so
			// PatrollingPoints needs at least two entries.
			if(leftOrRight)
			{
				index=0;
				navMeshAgent.SetDestination( PatrollingPoints[index].position );
				leftOrRight=false;
			}
			else
			{
				index = 1;
				navMeshAgent.SetDestination( PatrollingPoints[index].position );
				leftOrRight=true;
			}
			//walk
			GetComponent<Animator>().SetTrigger(HashIDs[0]);
			enemyState = EnemyState.PATROLLING;
		}
		else if (enemyState == EnemyState.DIE && !removing)
		{
			// removing makes the stop, the death trigger and the Level2 notice happen once, even
			// though DIE is set again every frame.
			removing = true;
			StopCoroutine(shooting);
			GetComponent<NavMeshAgent>().speed = 0;
			GetComponent<Animator>().SetTrigger(HashIDs[6]);
			StartCoroutine(RemoveMe());
			levelObjectives.GetComponent<Level2>().PoliceDie(iAmLast);
		}
	}

	IEnumerator WaitForIdle()
	{
		yield return new WaitForSeconds(IdleTime);
		enemyState = EnemyState.CHANGE;
		StopCoroutine(WaitForIdle());


	}

	IEnumerator onTurn()
	{
		yield return new WaitForSeconds(TurnTime);

		Turn = true;
		StopCoroutine(onTurn());
	}

	IEnumerator RemoveMe ()
	{
		yield return new WaitForSeconds(3);
		
		// Level2 is told only after the three-second delay, just before the object is destroyed.
		levelObjectives.GetComponent<Level2>().WaitForDiePolice = true;
		Destroy(gameObject);
	}

	//if get shoot from Player
	IEnumerator GetShoot ()
	{
		// Random.Range with integers leaves out the upper bound, so the wait is 1 to 4 whole
		// seconds.
		yield return new WaitForSeconds(Random.Range(1,5));
		if(insideRedius && !die)
		{
		StartCoroutine(EnemyGunSpark());
		audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound,1);
		GetComponent<Animator>().SetTrigger(HashIDs[9]);
		player.GetComponent<Player>().GetHit();
		}
		// Reschedules itself until the DIE branch stops it; it fires only while the player is in
		// range and the officer is alive.
		StartCoroutine(shooting = GetShoot());
	}

	IEnumerator EnemyGunSpark()
	{
		Spark.SetActive(true);
		yield return new WaitForSeconds(gunSparkTime);
		Spark.SetActive(false);
	}

	//If player run over
	void OnCollisionEnter(Collision collision) {
		// A Car-tagged collision kills the officer whatever health is left, and disabling the
		// collider stops any further collisions.
		if (collision.collider.tag =="Car"){
			die = true;
			enemyState=EnemyState.DIE;
			GetComponent<Collider>().enabled=false;
		}
	}
}
