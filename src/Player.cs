/*
 * Moves and animates a player character in third-person or first-person mode, chosen by FpsEnable.
 * In third person, Update maps the stick values deltaX and deltaY to a PlayerState; in first
 * person, the state comes from the Fps* methods. Update then sets Speed and eases Animator values
 * through ids from the HashID component. FixedUpdate translates or rotates the transform for the
 * same state, also calling MSPFpsme.IncreamentY on diagonal and turning moves. GetHit counts
 * Health down and starts GameOver on a hit taken with no Health left, Jump launches the Rigidbody
 * upward, and Update and FixedUpdate stop acting once playerDie is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public enum PlayerState
    {
        IDLE = 0,
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4,
        UP_RIGHT = 5,
        UP_LEFT = 6,
        DOWN_RIGH = 7,
        DOWN_LEFT = 8,
    }
    /// <summary>
    /// Set by GetControllerMove in third-person mode or by the Fps* methods; both Update and
    /// FixedUpdate read it.
    /// </summary>
    public PlayerState playerState;
    public float time;
    public float compareTime;
    /// <summary>
    /// Update reassigns it from the state (1, -1 or 0), and FixedUpdate uses it as the move amount
    /// per physics step before division.
    /// </summary>
    public float Speed;
    public bool direction;
    public float directionSpeed;
    /// <summary>
    /// Expected to be -20, 0 or 20 on each axis; GetControllerMove decides which values select
    /// which state.
    /// </summary>
    public int deltaX;
    public int deltaY;
    public bool backToIdle;
    public bool ResetAllVariableCall;
    public bool FpsEnable;
    public bool JoyStickMoving;
    public float IncreamentYValue;
    public int Health;
    public Image[] HealthImage;
    /// <summary>
    /// Counts hits since the last health image was hidden; HealthIndex is the next entry in
    /// HealthImage to hide.
    /// </summary>
    int HealthCounter;
    int HealthIndex;
    public Text HealthPercentTxt;
    public Image BlinkingBar;
   public bool playerDie;
    public float fpsPlayerSpeed;
    public bool TPCamOn;
    public float camValue;
    public bool RoatateThirdPerson;
    public AudioClip shootSound;
    public Transform audioSource;
    public bool FootStepForNextTurn;
    public float FootStepDelayTime;
    public float speedDampTime = 0.1f;

    public float SpeedDevision;

    public Transform currentLevel;

    public bool test;

    public bool SwitchCam;

    public GameObject UI;

    public float jumpForce;
    /// <summary>
    /// True for 1.5 seconds after a jump, which blocks further jumps.
    /// </summary>
    public bool StopJump;
   
    void Start ()
    {
       // Restores normal time, which GameOver sets to 0.
       Time.timeScale = 1f;
	}

    void FixedUpdate()
    {
       
        // Translations are not scaled by Time.deltaTime, so the distance per physics step is
        // fixed. For example, Speed 1 with SpeedDevision 20 moves 0.05 units forward each step.
        if (!playerDie)
        {
           
            if (playerState == PlayerState.UP)
            {

                if (FpsEnable)
                {
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                }
            }
            else if (playerState == PlayerState.DOWN)
            {
                if (FpsEnable)
                {
                    // In first-person mode Update also sets Speed to -1 for DOWN, so this moves
                    // backward.
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    // Speed is -1 here, set in Update, so this moves 0.02 units backward per step.
                    transform.Translate(0, 0, Speed / 50, Space.Self);
                }
            }
            else if (playerState == PlayerState.UP_RIGHT)
            {
                if (FpsEnable)
                {
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                    // IncreamentY gets a positive step for UP_RIGHT and a negative one for
                    // UP_LEFT, scaled by Time.deltaTime, which inside FixedUpdate is the fixed
                    // step.
                    GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);
                }
            }
            else if (playerState == PlayerState.UP_LEFT)
            {
                if (FpsEnable)
                {
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    transform.Translate(0, 0, Speed / SpeedDevision, Space.Self);
                    GetComponent<MSPFpsme>().IncreamentY(-IncreamentYValue * Time.deltaTime);
                }
            }
            else if (playerState == PlayerState.LEFT)
            {
                // LEFT moves along local -x in first person but, when not rotating, along +x in
                // third person; RIGHT mirrors this.
                if (FpsEnable)
                {
                    Speed = 1f;
                    transform.Translate(-Speed/fpsPlayerSpeed, 0, 0, Space.Self);
                }
                else
                {
                    if (RoatateThirdPerson)
                    {
                        // Turns about the local y axis at directionSpeed degrees per second; RIGHT
                        // uses the negative rate.
                        transform.Rotate(new Vector3(0, directionSpeed * Time.deltaTime, 0));
                        GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);
                    }
                    else
                    {
                        Speed = 1f;
                        // Here directionSpeed is a divisor: with Speed 1 and directionSpeed 50,
                        // the player shifts 0.02 units per step.
                        transform.Translate(Speed / directionSpeed, 0, 0, Space.Self);
                    }
                }
            }
            else if (playerState == PlayerState.RIGHT)
            {
                if(FpsEnable)
                {
                    Speed = 1f;
                    transform.Translate(Speed / fpsPlayerSpeed, 0, 0, Space.Self);
                }
                else
                {
                    if (RoatateThirdPerson)
                    {
                        transform.Rotate(new Vector3(0, -directionSpeed * Time.deltaTime, 0));
                        GetComponent<MSPFpsme>().IncreamentY(- IncreamentYValue * Time.deltaTime);
                    }
                    else
                    {
                        Speed = 1f;
                        transform.Translate(-Speed / directionSpeed, 0, 0, Space.Self);
                    }
                }
            }
            else if (playerState == PlayerState.DOWN_LEFT)
            {
                if (FpsEnable)
                {
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    // The diagonal backward states divide by 100, half the DOWN step, and Speed is
                    // -1 from Update.
                    transform.Translate(0, 0, Speed / 100, Space.Self);
                    GetComponent<MSPFpsme>().IncreamentY(IncreamentYValue * Time.deltaTime);
                }
            }
            else if (playerState == PlayerState.DOWN_RIGH)
            {
                if (FpsEnable)
                {
                    transform.Translate(0, 0, Speed / fpsPlayerSpeed, Space.Self);
                }
                else
                {
                    transform.Translate(0, 0, Speed / 100, Space.Self);
                    GetComponent<MSPFpsme>().IncreamentY(-IncreamentYValue * Time.deltaTime);
                }
            }



        }
    }
    void Update ()
    {

        if (!playerDie)
        {
            // A one-shot request: the flag is cleared after the call, so the reset runs once.
            if (ResetAllVariableCall)
            {
                ResetAllVariable();
                ResetAllVariableCall = false;
            }
            // In first-person mode the state comes only from the Fps* methods, not from deltaX and
            // deltaY.
            if (!FpsEnable)
            {
                GetControllerMove();
            }
            // ANIMATION BLENDER START

            if (playerState == PlayerState.UP)
            {
                {

                    if (FpsEnable)
                    {
                        Speed = 1f;
                    }
                    else
                    {
                        Speed = 1f;
                        // SetFloat with speedDampTime eases the Animator value toward its target
                        // instead of jumping to it. HashId[0] takes the forward/back value and
                        // HashId[1] the sideways one.
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], 0f, speedDampTime, Time.deltaTime);
                    }
                }
            }
            else if (playerState == PlayerState.DOWN)
            {
                {
                    if (FpsEnable)
                    {
                        Speed = -1f;

                    }
                    else
                    {
                        Speed = -1f;
                        // Only HashId[0] is driven here, so the sideways value keeps whatever it
                        // last had.
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                    }

                }
            }
            else if (playerState == PlayerState.IDLE)
            {
                Speed = 0f;
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
            }
            else if (playerState == PlayerState.UP_RIGHT)
            {
                {
                    if (FpsEnable)
                    {
                        Speed = 1f;
                    }
                    else
                    {
                        Speed = 1f;

                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                    }
                }
            }
            else if (playerState == PlayerState.UP_LEFT)
            {
                {
                    if (FpsEnable)
                    {
                        Speed = 1f;
                    }
                    else
                    {
                        Speed = 1f;

                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                    }
                }
            }
            else if (playerState == PlayerState.LEFT)
            {
                {
                    // In first person, or when rotating, LEFT and RIGHT leave Speed and the
                    // Animator unchanged here; FixedUpdate sets Speed to 1 in first person.
                    if (FpsEnable)
                    {
                    }
                    else if (RoatateThirdPerson)
                    {
                    }
                    else
                    {
                        Speed = 1f;
                        GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                    }
                }
            }
            else if (playerState == PlayerState.RIGHT)
            {
                {
                    if (FpsEnable)
                    {
                    }
                    else if (RoatateThirdPerson)
                    {
                    }
                    else
                    {
                        Speed = -1f;
                       GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[1], Speed, speedDampTime, Time.deltaTime);
                    }
                }
            }
            else if (playerState == PlayerState.DOWN_LEFT)
            {
                {
                    // DOWN_LEFT and DOWN_RIGH set Speed to -1 in both modes, with no FpsEnable
                    // check.
                    Speed = -1f;

                    GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);
                }
            }
            else if (playerState == PlayerState.DOWN_RIGH)
            {
                {

                    Speed = -1f;
                    GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], Speed, speedDampTime, Time.deltaTime);

                }
            }

            // ANIMATION BLENDER END



        }
   }
    /// <summary>
    /// The checks run in order and use exact edges. deltaX 5 with deltaY 20 gives UP, while deltaX
    /// 20 with deltaY 20 fails UP's strict bound and gives UP_RIGHT. deltaX 20 with deltaY 0 gives
    /// LEFT. Values matching no branch, such as 10 and 10, leave playerState unchanged, and IDLE
    /// needs exactly 0 and 0.
    /// </summary>
    public void GetControllerMove()
    {
        {
            // UP
            if ((deltaX > -20 && deltaX < 20 && deltaY == 20))
            {
                playerState = PlayerState.UP;

            }
            // DOWN
            else if ((deltaX > -20 && deltaX < 20 && deltaY == -20))
            {
                playerState = PlayerState.DOWN;
            }
            // UP_RIGHT
            else if ((deltaX == 20 && deltaY == 20))
            {
                playerState = PlayerState.UP_RIGHT;
            }
            // UP_LEFT
            else if ((deltaX == -20 && deltaY == 20))
            {
                playerState = PlayerState.UP_LEFT;
            }
            // DOWN_RIGHT
            else if ((deltaX == 20 && deltaY == -20))
            {
                playerState = PlayerState.DOWN_RIGH;
            }
            // DOWN_LEFT
            else if ((deltaX == -20 && deltaY == -20))
            {
                playerState = PlayerState.DOWN_LEFT;
            }
            // LEFT
            else if ((deltaY > -20 && deltaY < 20 && deltaX == 20))
            {
                playerState = PlayerState.LEFT;
            }
            // RIGHT
            else if ((deltaY > -20 && deltaY < 20 && deltaX == -20))
            {
                playerState = PlayerState.RIGHT;
            }
            // IDLE
            else if ((deltaX == 0 && deltaY == 0))
            {
                playerState = PlayerState.IDLE;
            }
        }
    }
    public void ResetAllVariable()
    {
    }
    /// <summary>
    /// Toggles between modes, keyed on SwitchCam: true enters first person and false leaves it.
    /// Nothing happens while FpsWeapons reports a weapon loading. Either way, deltaX and deltaY are
    /// cleared and the state is set to IDLE. Entering sets the Animator int HashId[2] to 1 and the
    /// bool HashId[3] to true; leaving sets 0 and false.
    /// </summary>
    public void SwitchToFirstPerson()
    {
        if (!GetComponent<FpsWeapons>().isLoadingWeapon)
        {
            if (SwitchCam)
            {
                GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 1);
                GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], true);
                FpsEnable = true;
                SwitchCam = false;
                GetComponent<MSPFpsme>().Active = true;
                Speed = 0f;
                // Set without damping, so the Animator value drops to 0 at once.
                GetComponent<Animator>().SetFloat(GetComponent<HashID>().HashId[0], 0);
                GetComponent<MSPFpsme>().BackToZero();
                deltaX = 0;
                deltaY = 0;
                playerState = PlayerState.IDLE;
            }
            else
            {
                // This fix the character head up turning issue
                Quaternion heroRotation = transform.rotation;
                heroRotation.x = 0;
                heroRotation.z = 0;
                transform.rotation = heroRotation;

                GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 0);
                GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], false);
                SwitchCam = true;
                FpsEnable = false;
                GetComponent<MSPFpsme>().Active = false;
                deltaX = 0;
                deltaY = 0;
                playerState = PlayerState.IDLE;

            }
        }
    }
    /// <summary>
    /// Leaves first person like the else branch above, but skips the weapon-loading check and
    /// leaves SwitchCam, deltaX, deltaY and playerState as they are.
    /// </summary>
    public void SwitchToFirstPerson2()
    {
        // This fix the character head up turning issue
        Quaternion heroRotation = transform.rotation;
        heroRotation.x = 0;
        heroRotation.z = 0;
        transform.rotation = heroRotation;

        GetComponent<Animator>().SetInteger(GetComponent<HashID>().HashId[2], 0);
        GetComponent<Animator>().SetBool(GetComponent<HashID>().HashId[3], false);
        FpsEnable = false;
        GetComponent<MSPFpsme>().Active = false;
        
    }

    /// <summary>
    /// The Fps* methods set the state used in first-person mode. Update then overwrites Speed for
    /// UP and DOWN, and FixedUpdate sets it to 1 for LEFT and RIGHT.
    /// </summary>
    public void FpsUpEnable()
    {
        Speed = 1f;
        playerState = PlayerState.UP;
        
    }
    public void FpsUpIDLE()
    {
        Speed = 0f;
        playerState = PlayerState.IDLE;

    }
    public void FpsDownEnable()
    {
        Speed = 1f;
        playerState = PlayerState.DOWN;
    }
    public void FpsLeftEnable()
    {
        Speed = 1f;
        playerState = PlayerState.LEFT;
    }
    public void FpsRightEnable()
    {
        Speed = 1f;
        playerState = PlayerState.RIGHT;
    }

    /// <summary>
    /// Each hit lowers Health by 1 and adds to HealthCounter. Once more than 10 hits have been
    /// counted, the next HealthImage is hidden. Example: starting at 100, the 11th hit leaves 89
    /// and hides HealthImage[0].
    /// </summary>
    public void GetHit()
    {
        // A dead player takes no more hits.
        if (playerDie)
            return;
        // Death comes when no health is left. Example: from 1, the second hit kills.
        if (Health <= 0)
        {
            playerDie = true;
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[4]);
            StartCoroutine(GameOver());
        }
        else
        {
            HealthCounter++;
            Health = Health - 1;
            // The text is the raw Health number followed by %.
            HealthPercentTxt.text = Health + "%";
        }
        // The hurt trigger fires on every call that gets this far, including the killing hit.
        BlinkingBar.GetComponent<Animator>().SetTrigger("Hurt");
        if (HealthCounter > 10)
        {
            HealthImage[HealthIndex].enabled = false;
            HealthIndex++;
            HealthCounter = 0;
        }
    }

    /// <summary>
    /// Reports failure to the Level2 component on currentLevel, then after 3 seconds of scaled time
    /// hides the UI and freezes time.
    /// </summary>
    public IEnumerator GameOver()
    {
        currentLevel.GetComponent<Level2>().Missionfailed();
        yield return new WaitForSeconds(3.0f);
        UI.SetActive(false);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Replaces the whole velocity, so any horizontal motion is dropped. StopJump together with
    /// JumpAgain allows one jump per 1.5 seconds.
    /// </summary>
    public void Jump()
    {
        if (!StopJump)
        {
            GetComponent<Rigidbody>().velocity = new Vector3 (0, jumpForce, 0);
            GetComponent<Animator>().SetTrigger(GetComponent<HashID>().HashId[5]);
            StopJump = true;
            StartCoroutine(JumpAgain());
        }
       
    }
    IEnumerator JumpAgain()
    {
        yield return new WaitForSeconds(1.5f);
        StopJump = false;
    }

    /// <summary>
    /// Sets FootStepForNextTurn after FootStepDelayTime seconds; it only runs when started with
    /// StartCoroutine.
    /// </summary>
    IEnumerator FootStepDelay()
    {
        yield return new WaitForSeconds(FootStepDelayTime);
        FootStepForNextTurn = true;
    }
}
