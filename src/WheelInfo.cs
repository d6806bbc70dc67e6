using UnityEngine;

/// <summary>
/// One wheel: its collider, the mesh that follows it, and what CarController works out for it.
/// </summary>
[System.Serializable]
public class WheelInfo
{
    public WheelCollider collider;
    public Transform visual;
    [HideInInspector]
    public float torque;
    [HideInInspector]
    public float brakeTorque;
    [HideInInspector]
    public bool slip;
}
