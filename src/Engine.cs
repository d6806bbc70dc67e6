using UnityEngine;

/// <summary>
/// The engine: its rpm follows the driven wheels through the current gear and final drive, and it
/// gives full torque below its rev limit and none above.
/// </summary>
[System.Serializable]
public class Engine
{
    public float maxTorque = 400f;
    public float idleRpm = 800f;
    public float revLimit = 6500f;
    [HideInInspector]
    public float rpm;
    [HideInInspector]
    public float torque;

    public void Main(CarController car)
    {
        float wheelRpm = 0;
        int driven = 0;
        foreach (AxleInfo axleInfo in car.axleInfos)
        {
            if (axleInfo.motor)
            {
                wheelRpm += axleInfo.axleRpm;
                driven++;
            }
        }
        if (driven > 0)
            wheelRpm /= driven;
        Transmission transmission = car.transmission;
        rpm = Mathf.Max(idleRpm, wheelRpm * Mathf.Abs(transmission.gearRatios[transmission.gear]) * transmission.finalDrive);
        torque = (rpm < revLimit) ? maxTorque : 0;
    }
}
