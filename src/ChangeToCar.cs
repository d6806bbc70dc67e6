/*
 * Switches the player between walking and driving by turning scene objects, UI panels, cameras and
 * the car's CarController on or off. In action rounds each useCar call flips isCar, so calls
 * alternate between entering and leaving the car; outside action rounds useCar only enters. The
 * exit position is refreshed every frame by chackSides, which reads the CheckCarSide triggers
 * placed around the car, so leaving puts the character on the first unblocked side. Start must run
 * before useCar, because rb is assigned there.
 */
using UnityEngine;
using System.Collections;

public class ChangeToCar : MonoBehaviour 
{

    /// <summary>
    /// True means the player is on foot, and the next action-round useCar enters the car and sets
    /// this to false; false means the next call leaves the car.
    /// </summary>
    public bool isCar;
    public GameObject ui;
    public GameObject uiCar;
    public GameObject Car;
    public GameObject Ganster;
    public GameObject CarCameraRig;
    public GameObject partner1;
    public GameObject partner2;
    public GameObject box,HealthBar,MobileSingleStickControl,ObjectivUI;
    public GameObject jump;
    public GameObject aim;
    public GameObject Fps;
    public GameObject JoyStick;
    /// <summary>
    /// Recomputed every frame and again at the top of useCar, so on exit it matches the trigger
    /// state at that moment.
    /// </summary>
    public  Vector3 GetOutCarPosition;
    public Transform MiniMap;
    public Transform point1;
    public Transform point2;
    public Transform right;
    public Transform left;
    public Transform front;
    public Transform back;
    public bool isActionRound=false;
    public bool isRobbery=false;
    public Transform level;
    public bool isPartnersWithHim;
    public bool isLevelIncluded;
    /// <summary>
    /// Keeps the previous result when all four sides are blocked.
    /// </summary>
    Vector3 lastFreeSpot;
    /// <summary>
    /// The car's Rigidbody, fetched in Start; useCar throws a NullReferenceException if it runs
    /// before then.
    /// </summary>
    Rigidbody rb;

    void Start()
    {
        GetOutCarPosition  = chackSides();
        rb = Car.GetComponent<Rigidbody>();
    }
    void Awak()
    {
        GetOutCarPosition  = chackSides();

    }
    void Update()
    {
        GetOutCarPosition  = chackSides();
    }

    
    public void useCar()
    {
        GetOutCarPosition  = chackSides();
        // Runs on every call, in both the action-round and the other branch.
        Ganster.GetComponent<Player>().StopJump = false;


       
        // The else branch only enters the car: it leaves isCar and the rigidbody constraints
        // unchanged, and it moves the minimap tracking to the car.
        if (isActionRound)
        {
            if (isCar == true)                           //if car
            {
                // Entering frees the car so it can be driven; leaving sets FreezeAll, so the
                // parked car cannot be pushed.
                rb.constraints = RigidbodyConstraints.None;
                box.SetActive(false);
                HealthBar.SetActive(false);
                MobileSingleStickControl.SetActive(false);
                jump.SetActive(false);

                if(isRobbery)
                {
                    aim.SetActive(false);
                }
                
                Ganster.SetActive(false);
                uiCar.SetActive(true);
                CarCameraRig.SetActive(true);
                partner1.SetActive(false);
                partner2.SetActive(false);
                Fps.SetActive(false);
                JoyStick.SetActive(false);
                // Flipped here so the next call takes the exit branch.
                isCar = false;
                Car.GetComponent<CarController>().enabled = true;
                if (isLevelIncluded)
                    level.GetComponent<Level3>().isInCar = true;


                // Only y changes between modes: -90 while driving, -174 on foot, with x held at
                // -972.
                MiniMap.GetComponent<RectTransform>().anchoredPosition = new Vector2(-972, -90);
            }
            else
            {
                rb.constraints = RigidbodyConstraints.FreezeAll;
                box.SetActive(true);
                HealthBar.SetActive(true);
                MobileSingleStickControl.SetActive(true);
                jump.SetActive(true);

                if (isRobbery)
                {
                    aim.SetActive(true);
                }


                Ganster.SetActive(true);
                // Partners come back on exit only when isPartnersWithHim is false; otherwise they
                // stay inactive.
                if (!isPartnersWithHim)
                {
                    partner1.SetActive(true);
                    partner2.SetActive(true);
                }
                uiCar.SetActive(false);
                CarCameraRig.SetActive(false);
                Fps.SetActive(true);
                JoyStick.SetActive(true);
                // Uses the position computed at the top of this call, which is the first free side
                // or the last free spot found.
                Ganster.transform.position = GetOutCarPosition;
                isCar = true;
                Car.GetComponent<CarController>().enabled = false;
                if (isLevelIncluded)
                    level.GetComponent<Level3>().isInCar = false;
                MiniMap.GetComponent<RectTransform>().anchoredPosition = new Vector2(-972, -174);

            }
        }
        else
        {
            Ganster.SetActive(false);
            uiCar.SetActive(true);
            CarCameraRig.SetActive(true);
            partner1.SetActive(false);
            partner2.SetActive(false);
            box.SetActive(false);
            HealthBar.SetActive(false);
            ObjectivUI.SetActive(false);
            Car.GetComponent<CarController>().enabled = true;
            // Action-round calls never assign playerTransform, so the minimap keeps whatever
            // target it last had.
            MiniMap.GetComponent<MapCanvasController>().playerTransform = Car.transform;
        }
    }
    
    /// <summary>
    /// Checks right, left, front, then back, and returns the first side whose trigger is empty. If
    /// all four are blocked, lastFreeSpot keeps the last free spot found, or the zero vector if
    /// none has ever been found.
    /// </summary>
    public Vector3 chackSides()
    {
        if (!right.GetComponent<CheckCarSide>().Blocked)
        {
            lastFreeSpot = right.position;
        }
        else
        {
            if (!left.GetComponent<CheckCarSide>().Blocked)
            {
                lastFreeSpot = left.position;
            }
            else
            {
                if (!front.GetComponent<CheckCarSide>().Blocked)
                {
                    lastFreeSpot = front.position;
                }
                else
                {
                    if (!back.GetComponent<CheckCarSide>().Blocked)
                    {
                        lastFreeSpot = back.position;
                    }
                }
            }
        }
        return lastFreeSpot;
    }

    public void ResetCarPose()
    {
        // Moves the car to a point taken from its own side triggers, which also updates
        // lastFreeSpot.
        Car.transform.position = chackSides();
    }
	
	/// <summary>
	/// Teleports both partners to point1 and point2 without changing whether they are active.
	/// </summary>
	public void setPertnersPos()
	{
		partner1.transform.position = point1.position;
        partner2.transform.position = point2.position;
	}

    public void SetGangstarPosToCar()
    {
        GetOutCarPosition = chackSides();
    }

    /// <summary>
    /// Partners are switched off, moved, then switched on again. The positions come from the child
    /// paths "Partner2/P" and "Partner1/P" under Ganster; if either is missing, Find returns null
    /// and reading position throws.
    /// </summary>
    public void setPartners()
    {
        partner1.SetActive(false);
        partner2.SetActive(false);
        partner2.transform.position = Ganster.transform.Find("Partner2/P").position;
        partner1.transform.position = Ganster.transform.Find("Partner1/P").position;
        partner1.SetActive(true);
        partner2.SetActive(true);
    }
    /// <summary>
    /// Turns both partners back on one second after it is started with StartCoroutine.
    /// </summary>
    IEnumerator DisableAndPlace()
    {
        yield return new WaitForSeconds(1);
        partner1.SetActive(true);
        partner2.SetActive(true);
        StopCoroutine(DisableAndPlace());
    }
}
