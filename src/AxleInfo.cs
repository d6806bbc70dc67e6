using UnityEngine;

/// <summary>
/// One axle: its two wheels, whether it drives and steers, and what CarController works out for it.
/// </summary>
[System.Serializable]
public class AxleInfo
{
    public WheelInfo leftWheel;
    public WheelInfo rightWheel;
    public bool motor;
    public bool steering;
    public float steerCoeff = 1f;
    [HideInInspector]
    public float axleRpm;
    [HideInInspector]
    public float torque;
}
