/*
 * Drives a wheeled vehicle on each physics step. It first runs the transmission, engine, sound,
 * lighting, smoke and input components. It then reads the body's forward velocity and turns the
 * input axes into a torque demand and a steering angle that narrows with speed. With awd on,
 * TorqueSplit shares torque between powered axles and then between each axle's two wheels, mostly
 * favouring the slower ones; otherwise powered axles share it equally. Slip checks then cut torque
 * on spinning wheels, steering, drive and brake torques are written to the WheelColliders, and the
 * wheel meshes are moved to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarController : MonoBehaviour
{
    [Tooltip("Reduces maxSteeringAngle at higher speeds for more stable vehicle. Try 3-20.")]
    public float speedSensitiveSteering = 7f;
    [Tooltip("Maximum angle in degrees a wheel can turn.")]
    public float maxSteeringAngle = 42f;
    [Tooltip("Miniumum maxSteeringAngle in degrees a wheel can turn. Comes into effect in combination with speed sensitive steering.")]
    public float minSteeringAngle = 20f;

    [Tooltip("Enable AWD. Torque will be distributed between wheels depending on velocity.")]
    public bool awd = true;

    [Tooltip("Maximum system braking torque to the wheels when braking is applied. Divided between wheels.")]
    public float maxBrakeTorque = 30000f;
    [Tooltip("Prevents wheels from locking when braking.")]
    public bool abs = true;

    [HideInInspector]
    public bool vehicleIsActive = false;

    [Tooltip("List of axles and wheels a vehicle has. Up to 10 axles, 2 wheels each.")]
    public List<AxleInfo> axleInfos;

    public Engine engine;
    public Transmission transmission;
    [HideInInspector]
    public Sound sound;

    public Lighting lights;
    public Smoke smoke;

    [HideInInspector]
    public Inputs inputs;
    /// <summary>
    /// Sum of all axle torques from the last AWD step. Only the AWD branch resets and fills it, so
    /// with awd off it keeps its last value.
    /// </summary>
    [HideInInspector]
    public float debTorque = 0;
    [HideInInspector]
    public float velocity = 0;
    [HideInInspector]
    public float speed = 0;
    [HideInInspector]
    public float previousSpeed;
    /// <summary>
    /// +1 when moving forward along the body's local z or standing still, -1 when moving backward.
    /// FixedUpdate compares it with inputs.direction to decide whether to brake.
    /// </summary>
    [HideInInspector]
    public int direction = 1;
    /// <summary>
    /// FixedUpdate latches this on when the driver pushes against the motion. Nothing in this class
    /// sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool brake = false;
    [HideInInspector]
    public float maxAvailableTorque = 0;
    [HideInInspector]
    public bool wheelSlip = false;
    /// <summary>
    /// Number of axles with motor set. It is recounted every physics step and is the divisor for
    /// the non-AWD torque share.
    /// </summary>
    [HideInInspector]
    public int motorAxleCount = 0;
    [HideInInspector]
    public float brakeTorque = 0;

    static Texture2D _staticRectTexture;
    static GUIStyle _staticRectStyle;

    GUIStyle whiteText = new GUIStyle();
    GUIStyle blackText = new GUIStyle();
    GUIStyle greyText = new GUIStyle();

    void Start()
    {
        whiteText.normal.textColor = Color.white;
        blackText.normal.textColor = Color.black;
        greyText.normal.textColor = Color.grey;

        // Counting also applies substep settings to every WheelCollider, so it runs once here
        // before the first physics step.
        motorAxleCount = countPoweredAxles();
    }

    // FIXED UPDATE
    public void FixedUpdate()
    {
        // The subsystems run before velocity and speed are recomputed below, so they see the
        // values from the previous physics step.
        transmission.Main(this);
        engine.Main(this);
        sound.Main(this);
        lights.Main(this);
        smoke.Main(this);
        inputs.Main(this);
        motorAxleCount = countPoweredAxles();
        previousSpeed = speed;
        // The Rigidbody velocity is moved into the body's local space. Its z part is the signed
        // forward speed, negative when rolling backward.
        velocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity).z;
        speed = Mathf.Abs(velocity);
        direction = (velocity >= 0) ? 1 : -1;
        // When gear is 0 the throttle axis is negated, so the same stick direction gives torque of
        // the opposite sign.
        if (transmission.gear != 0)
            maxAvailableTorque = transmission.toWheelTorque * inputs.yAxis;
        else
            maxAvailableTorque = transmission.toWheelTorque * -inputs.yAxis;
        // Example with the defaults: 42° at rest; at speed 10, 42 / (0.1 * 7 + 1) = 24.7°; at speed
        // 20 the 17.5° it gives is held at minSteeringAngle, 20°.
        float maxSteering = Mathf.Max(minSteeringAngle, maxSteeringAngle / ((speed / 100) * speedSensitiveSteering + 1));
        // xAxis scales the limit. For example, xAxis -0.5 at rest gives -21°.
        float steering = maxSteering * inputs.xAxis;

        foreach (AxleInfo axleInfo in axleInfos)
        {
            // Torque distribution
            axleInfo.axleRpm = (Mathf.Abs(axleInfo.leftWheel.collider.rpm) + Mathf.Abs(axleInfo.rightWheel.collider.rpm)) / 2f;
        }
        if (awd)
        {
            // These are parallel arrays indexed like axleInfos. TorqueSplit overwrites axleRpms
            // with absolute values in place.
            float[] axleRpms = new float[axleInfos.Count];
            bool[] axleActive = new bool[axleInfos.Count];
            for (int j = 0; j < axleInfos.Count; j++)
            {
                axleRpms[j] = axleInfos[j].axleRpm;
                axleActive[j] = axleInfos[j].motor;
            }
            float[] axleTorques = TorqueSplit(axleActive, axleRpms, maxAvailableTorque);
            for (int j = 0; j < axleInfos.Count; j++)
            {
                // Unpowered axles keep their earlier torque here; the steering loop below sets it
                // to 0.
                if (axleActive[j])
                    axleInfos[j].torque = axleTorques[j];
            }
            debTorque = 0;
            foreach (AxleInfo axleInfo in axleInfos)
            {
                // Torque distribution LEFT/RIGHT
                float[] wheelTorques = TorqueSplit(new bool[] { true, true }, new float[] { axleInfo.rightWheel.collider.rpm, axleInfo.leftWheel.collider.rpm }, axleInfo.torque);
                // The rpm array is passed right then left, so wheelTorques[0] belongs to the right
                // wheel. A wheel off the ground gets no torque, and its share is not moved to the
                // other wheel.
                if (axleInfo.rightWheel.collider.isGrounded)
                    axleInfo.rightWheel.torque = wheelTorques[0];
                else
                    axleInfo.rightWheel.torque = 0;
                if (axleInfo.leftWheel.collider.isGrounded)
                    axleInfo.leftWheel.torque = wheelTorques[1];
                else
                    axleInfo.leftWheel.torque = 0;
                debTorque = debTorque + axleInfo.torque;
            }
        }
        else
        {
            foreach (AxleInfo axleInfo in axleInfos)
            {
                if (axleInfo.motor)
                {
                    // Each powered axle gets an equal share, halved per wheel. For example, 1000
                    // with two motor axles gives 500 per axle and 250 per wheel.
                    axleInfo.torque = maxAvailableTorque / (motorAxleCount);
                    axleInfo.leftWheel.torque = axleInfo.torque / 2;
                    axleInfo.rightWheel.torque = axleInfo.torque / 2;
                }
            }
        }
        // Cleared each step and rebuilt from the wheels' slip flags below.
        wheelSlip = false;
        foreach (AxleInfo axleInfo in axleInfos)
        {
            // DetectWheelSlip also stores its result on the wheel, and the next loop reads it.
            if (DetectWheelSlip(axleInfo.leftWheel, speed))
                axleInfo.leftWheel.torque = 0;
            if (DetectWheelSlip(axleInfo.rightWheel, speed))
                axleInfo.rightWheel.torque = 0;
        }
        foreach (AxleInfo axleInfo in axleInfos)
        {
            wheelSlip = (axleInfo.leftWheel.slip) ? true : wheelSlip;
            wheelSlip = (axleInfo.rightWheel.slip) ? true : wheelSlip;
            // Stops at the first axle that has a slipping wheel.
            if (wheelSlip)
                break;
        }
        foreach (AxleInfo axleInfo in axleInfos)
        {
            // Steering
            if (axleInfo.steering)
            {
                // steerCoeff scales or reverses the angle per axle. Both wheels of an axle get the
                // same angle.
                axleInfo.leftWheel.collider.steerAngle = steering * axleInfo.steerCoeff;
                axleInfo.rightWheel.collider.steerAngle = steering * axleInfo.steerCoeff;
            }
            // Power
            if (axleInfo.motor)
            {
                axleInfo.leftWheel.collider.motorTorque = axleInfo.leftWheel.torque;
                axleInfo.rightWheel.collider.motorTorque = axleInfo.rightWheel.torque;
            }
            else
            {
                // Unpowered axles are zeroed here, after the AWD split may have given them torque.
                axleInfo.torque = 0;
                axleInfo.leftWheel.collider.motorTorque = 0;
                axleInfo.rightWheel.collider.motorTorque = 0;
            }
            // Brakes
            if ((Mathf.Abs(inputs.yAxis) > 0.2f && inputs.direction != direction) && speed > 0.2f)
            {
                // Set when the throttle magnitude is over 0.2 against the direction of travel and
                // speed is over 0.2. The check sits inside the axle loop, so once set it applies
                // to every axle for the rest of this step.
                brake = true;
                brakeTorque = maxBrakeTorque;
            }
            if (brake)
            {
                // ABS releases any wheel turning slower than twice the body speed. For example, at
                // speed 10 a wheel under 20 rpm gets no brake torque, while one at 25 rpm gets
                // brakeTorque / 4.
                if (abs && speed > 0.5f)
                {
                    if (Mathf.Abs(axleInfo.leftWheel.collider.rpm) < speed * 2f)
                        axleInfo.leftWheel.brakeTorque = 0;
                    else
                        axleInfo.leftWheel.brakeTorque = brakeTorque / 4;
                    if (Mathf.Abs(axleInfo.rightWheel.collider.rpm) < speed * 2f)
                        axleInfo.rightWheel.brakeTorque = 0;
                    else
                        axleInfo.rightWheel.brakeTorque = brakeTorque / 4;
                }
                else
                {
                    // Each wheel takes a quarter of brakeTorque, which is 7500 with the default
                    // 30000.
                    axleInfo.leftWheel.brakeTorque = brakeTorque / 4;
                    axleInfo.rightWheel.brakeTorque = brakeTorque / 4;
                }
                axleInfo.leftWheel.collider.brakeTorque = axleInfo.leftWheel.brakeTorque;
                axleInfo.rightWheel.collider.brakeTorque = axleInfo.rightWheel.brakeTorque;
            }
            else
            {
                // With brake false, both colliders are released.
                axleInfo.leftWheel.collider.brakeTorque = 0;
                axleInfo.rightWheel.collider.brakeTorque = 0;
            }
        }
        UpdateWheelVisuals(axleInfos);
    }
    // Updates wheel mesh
    public void UpdateWheelVisuals(List<AxleInfo> axleInfos)
    {
        // Runs at the end of every FixedUpdate, after all collider torques and angles have been
        // written.
        foreach (AxleInfo axleInfo in axleInfos)
        {
            UpdateWheel(axleInfo.leftWheel);
            UpdateWheel(axleInfo.rightWheel);
        }
    }
    /// <summary>
    /// Copies the WheelCollider's world pose onto the visual mesh, so the mesh follows suspension
    /// travel, steering and spin.
    /// </summary>
    public void UpdateWheel(WheelInfo wheel)
    {
        // Transform position and orientation of the wheel object

        Vector3 pos;
        Quaternion rot;
        wheel.collider.GetWorldPose(out pos, out rot);
        wheel.visual.transform.position = pos;
        wheel.visual.rotation = rot;
    }
    // TORQUE SPLIT
    public float[] TorqueSplit(bool[] enabled, float[] rpms, float availableTorque)
    {
        // Returns one torque per entry of rpms, with 0 for disabled entries; enabled must be at
        // least as long as rpms. One enabled entry takes all of availableTorque. If any enabled
        // rpm is below 1, all enabled entries share it equally. Otherwise an entry's share falls
        // as its rpm rises.
        float[] torques = new float[rpms.Length];
        bool rpmZero = false;
        // Calculate total rpm
        int enabledCount = 0;
        for (int i = 0; i < rpms.Length; i++)
        {
            // Overwrites the caller's array with absolute values.
            rpms[i] = Mathf.Abs(rpms[i]);
            if (enabled[i])
            {
                rpmZero = (rpms[i] < 1) ? true : rpmZero;
                enabledCount++;
            }
        }
        if (enabledCount == 1)  //one wheel receives torque
        {
            for (int i = 0; i < torques.Length; i++)
            {
                if (enabled[i])
                    torques[i] = availableTorque;
            }
        }
        else if (rpmZero)   // all enabled wheels receive equal torque at the start
        {
            for (int i = 0; i < torques.Length; i++)
            {
                if (enabled[i])
                    torques[i] = availableTorque / enabledCount;
            }
        }
        else   // torque is distributed inversely proportional to wheel RPM
        {
            float rpmTotal = 0;
            for (int i = 0; i < rpms.Length; i++)
            {
                if (enabled[i])
                    rpmTotal = rpmTotal + rpms[i];
            }
            float[] proportions = new float[rpms.Length];
            float proportionsTotal = 0;
            for (int i = 0; i < rpms.Length; i++)
            {
                if (enabled[i])
                {
                    // Example: rpms 100 and 300 give a total of 400 and proportions 0.75 and 0.25,
                    // so the slower wheel gets 75%. With three entries of 100, 100 and 200, the
                    // proportions 0.75, 0.75 and 0.5 sum to 2, giving 37.5%, 37.5% and 25%.
                    proportions[i] = 1 - rpms[i] / rpmTotal;
                    proportionsTotal = proportionsTotal + proportions[i];
                }
            }
            for (int i = 0; i < rpms.Length; i++)
            {
                if (enabled[i])
                    torques[i] = (proportions[i] / proportionsTotal) * availableTorque;
            }
        }
        return torques;
    }
    // WHEEL SLIP DETECTOR
    public bool DetectWheelSlip(WheelInfo wheel, float speed)
    {
        // Wheel surface speed is derived from radius and rpm, and slip is flagged when it exceeds
        // 1.5 times body speed plus 3. Example: radius 0.5 at 300 rpm gives about 15.7, which is
        // over the 15 allowed at speed 8.
        float wheelSpeed = Mathf.Abs(wheel.collider.radius * wheel.collider.rpm * 0.10472f);
        if (Mathf.Abs(wheelSpeed) > (speed * 1.5f) + 3)
        {
            wheel.slip = true;
            return true;
        }
        else
        {
            wheel.slip = false;
            return false;
        }
    }
    // COUNT POWERED AXLES
    public int countPoweredAxles()
    {
        // Besides counting, every call reapplies ConfigureVehicleSubsteps to both WheelColliders
        // of each axle.
        int axleCount = 0;
        foreach (AxleInfo axleInfo in axleInfos)
        {
            axleInfo.leftWheel.collider.ConfigureVehicleSubsteps(5, 20, 20);
            axleInfo.rightWheel.collider.ConfigureVehicleSubsteps(5, 20, 20);
            if (axleInfo.motor)
                axleCount++;
        }
        return axleCount;
    }
    public void Active(bool state)
    {
        vehicleIsActive = state;
    }
}
