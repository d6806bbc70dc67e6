/*
 * Runs a character as a state machine over PeopleState. In PATROLLING it walks to
 * PatrollingPoints[index]. On arrival it switches to ACTION toward foundDestination if found is
 * set; otherwise it goes IDLE and starts timers that begin turning it after TurnTime and move it
 * to CHANGE after IdleTime. CHANGE alternates index between 0 and 1 and resumes patrolling.
 * GET_HIT costs 10 health and leads to ACTION, and DIE, entered when a Car-tagged body hits it,
 * destroys the object three seconds later. Objective characters also show ObjectiveUI and play a
 * cue when the player is near, found either by raycast or by plain distance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class People : MonoBehaviour {

    public PeopleState peopleState;

    private NavMeshAgent navMeshAgent;
    
    public Transform Point;
    public Transform[] PatrollingPoints;

    private NavMeshPath path;
    public int index;

    public float IdleTime;
    public float TurnTime;

    public string[] HashString;
    public int[] HashIDs;

    public bool leftOrRight;
    public bool Turn;
    public float directionSpeed;

    public Transform player;

    public float distance;
    public float distanceFromPlayer;

    public float gunSparkTime;
    public GameObject ObjectiveUI;
   
    public int health;

    public AudioClip shootSound;
    public AudioClip objectvieShowSound;
    public Transform audioSource;
    public Transform col;

  
    public bool insideRedius;
    public bool HitFromFar;
    public bool die;
    public bool Objective;

    public Text txt;
    public bool found;
    public Transform foundDestination;

    RaycastHit hit;
    Vector3 direction;

    public Sprite sprite;
    public Button btn;
    public bool isDitance;
    public bool isStop;
    public bool waitObjectiveSound;
    bool removing;
   
	// Use this for initialization
	void Start () {
      

        navMeshAgent = GetComponent<NavMeshAgent>();
        path = new NavMeshPath();

        // HashIDs and HashString must both hold at least ten entries. The cached hashes let later
        // triggers be fired by int id.
        HashIDs[0] = Animator.StringToHash(HashString[0]);
        HashIDs[1] = Animator.StringToHash(HashString[1]);
        HashIDs[2] = Animator.StringToHash(HashString[2]);
        HashIDs[3] = Animator.StringToHash(HashString[3]);
        HashIDs[4] = Animator.StringToHash(HashString[4]);
        HashIDs[5] = Animator.StringToHash(HashString[5]);
        HashIDs[6] = Animator.StringToHash(HashString[6]);
        HashIDs[7] = Animator.StringToHash(HashString[7]);
        HashIDs[8] = Animator.StringToHash(HashString[8]);
        HashIDs[9] = Animator.StringToHash(HashString[9]);
        

        // A start index at or past the array length leaves the agent with no initial destination.
        if (index < PatrollingPoints.Length)
        {
            navMeshAgent.SetDestination(PatrollingPoints[index].position);
        }

        if (Objective)
        {
           btn.GetComponent<Image>().sprite = sprite;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Objective)
        {
            // Hidden at the top of every frame and shown again below only while the player is
            // detected, so it disappears on the first frame detection fails.
            ObjectiveUI.SetActive(false);

            direction = player.transform.position - transform.position;

            // isDitance picks the detection mode. False uses a line-of-sight ray limited to col's
            // sphere radius; true compares plain distance with distance.
            if (!isDitance)
            {
                // The ray starts one unit above the pivot and stops at the first collider, so
                // anything in between blocks detection. Only objects named Gangstar or Car1New
                // count.
                if (Physics.Raycast(transform.position + transform.up, direction.normalized, out hit, col.GetComponent<SphereCollider>().radius))
                {
                    if (hit.collider.name == "Gangstar")
                    {
                        // waitObjectiveSound makes the cue play once per detection. It stays true
                        // while the player is still seen and resets on a miss or another hit, so
                        // leaving and returning plays the cue again.
                        if(!waitObjectiveSound){
                            audioSource.GetComponent<AudioSource>().PlayOneShot(objectvieShowSound, 1);
                            waitObjectiveSound =true;
                        }
                        ObjectiveUI.SetActive(true);
                    }
                    else if (hit.collider.name == "Car1New")
                    {
                        if(!waitObjectiveSound){
                            audioSource.GetComponent<AudioSource>().PlayOneShot(objectvieShowSound, 1);
                             waitObjectiveSound =true;
                        }
                        ObjectiveUI.SetActive(true);
                    }
                    else
                    {
                        waitObjectiveSound = false;
                    }
                }
                else
                {
                    waitObjectiveSound = false;
                }
            }

            else
            {
                if (Vector3.Distance(transform.position, player.position) < distance)
                {
                    ObjectiveUI.SetActive(true);
                    if(!waitObjectiveSound){
                       audioSource.GetComponent<AudioSource>().PlayOneShot(objectvieShowSound, 1);
                        waitObjectiveSound = true;
                    }
                }

                else
                {
                    waitObjectiveSound = false;
                }
            }


            
        }

        if (peopleState == PeopleState.PATROLLING)
        {
            if (!navMeshAgent.pathPending)
            {
                if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
                {
                    if (!navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude == 0f)
                    {
                        if (found)
                        {
                            peopleState = PeopleState.ACTION;
                            GetComponent<Animator>().SetTrigger("ReadyToFight");
                        }
                        else
                        {
                            // Both timers start together. With TurnTime 1 and IdleTime 4, the
                            // character stands still for one second and then turns at
                            // directionSpeed degrees per second until CHANGE three seconds later.
                            StartCoroutine(onTurn());
                            StartCoroutine(WaitForIdle());
                            peopleState = PeopleState.IDLE;
                            GetComponent<Animator>().SetTrigger(HashIDs[2]);
                        }
                    }
                }
            }
           
        }

        else if (peopleState == PeopleState.IDLE)

        {
            if (Turn)
            {
                transform.Rotate(new Vector3(0,directionSpeed * Time.deltaTime, 0));
            }
            // While isStop is set, the idle trigger fires again on every idle frame.
            if (isStop)
            {
                GetComponent<Animator>().SetTrigger(HashIDs[2]);
            }    
            
        }

        else if (peopleState == PeopleState.ACTION)
        {
            // The destination is re-issued every frame, so the character follows a
            // foundDestination that moves.
            navMeshAgent.SetDestination(foundDestination.position);
        }

        else if (peopleState == PeopleState.GET_HIT)
        {
            // GET_HIT lasts a single frame. It applies the hit trigger and 10 damage once, then
            // hands over to ACTION.
            HitFromFar = true;
            GetComponent<Animator>().SetTrigger(HashIDs[1]);
            health = health-10;
            peopleState = PeopleState.ACTION;
        }

        else if (peopleState == PeopleState.CHANGE)
        {
            // leftOrRight alternates the target, so CHANGE only ever sends the character to the
            // first two patrol points. PatrollingPoints needs at least two entries.
            if (leftOrRight)
            {
                index = 0;
                navMeshAgent.SetDestination(PatrollingPoints[index].position);
                leftOrRight = false;
            }
            else
            {
                index = 1;
                navMeshAgent.SetDestination(PatrollingPoints[index].position);
                leftOrRight = true;
            }
            GetComponent<Animator>().SetTrigger(HashIDs[0]);
            peopleState = PeopleState.PATROLLING;
           
        }
        else if (peopleState == PeopleState.DIE && !removing)
        {
            // removing keeps this block from running again on the frames while RemoveMe waits.
            // Without it, a death trigger and a new coroutine would start every frame.
            removing = true;
            StopCoroutine(GetShoot());
            GetComponent<NavMeshAgent>().speed = 0;
            GetComponent<Animator>().SetTrigger(HashIDs[6]);
            StartCoroutine(RemoveMe());
        }
    }

    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(IdleTime);

        // A character sent off by setFoundDestination, or killed, meanwhile keeps its state.
        if (peopleState == PeopleState.IDLE)
            peopleState = PeopleState.CHANGE;
        StopCoroutine(WaitForIdle());

    }

    IEnumerator onTurn()
    {
        yield return new WaitForSeconds(TurnTime);
        Turn = true;
        StopCoroutine(onTurn());
    }

    IEnumerator RemoveMe()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }

    IEnumerator GetShoot()
    {
        // The integer Random.Range returns 1 to 4, so the delay is a whole number of seconds.
        yield return new WaitForSeconds(Random.Range(1, 5));
        if (insideRedius && !die)
        {
            StartCoroutine(EnemyGunSpark());
            audioSource.GetComponent<AudioSource>().PlayOneShot(shootSound, 1);
            GetComponent<Animator>().SetTrigger(HashIDs[9]);
            player.GetComponent<Player>().GetHit();
        }
        // The coroutine restarts itself, so once started it fires at random intervals until the
        // object is destroyed. It shoots only while insideRedius is set and die is not.
        StartCoroutine(GetShoot());
    }

    IEnumerator EnemyGunSpark()
    {
        yield return new WaitForSeconds(gunSparkTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Car")
        {
            die = true;
            peopleState = PeopleState.DIE;
            // Disabling the collider stops further collisions, so the Car hit is handled once.
            GetComponent<Collider>().enabled = false;
        }
    }

    public void setFoundDestination()
    {
        peopleState = PeopleState.ACTION;
        // With IdleTime at zero, any later idle pause ends on the next frame. DestroyMe then
        // removes the object ten seconds after this call, whatever its state by then.
        IdleTime = 0;
        navMeshAgent.SetDestination(foundDestination.position);
        StartCoroutine(DestroyMe());
    }

    public void setButtonSprite()
    {
        btn.GetComponent<Image>().sprite = sprite;
    }

    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(10);
        Destroy(gameObject);
    }

    public enum PeopleState
    {
        PATROLLING,
        ACTION,
        GET_HIT,
        IDLE,
        EMPTY,
        CHANGE,
        DIE,
    }


}
