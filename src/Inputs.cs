using UnityEngine;

/// <summary>
/// The driver's input: steering and throttle axes, and the way the driver asks to go.
/// </summary>
[System.Serializable]
public class Inputs
{
    public float xAxis;
    public float yAxis;
    // 1 forward, -1 back.
    public int direction = 1;

    public void Main(CarController car)
    {
        xAxis = Input.GetAxis("Horizontal");
        yAxis = Input.GetAxis("Vertical");
        if (yAxis > 0)
            direction = 1;
        else if (yAxis < 0)
            direction = -1;
        // CarController only sets the brake, on each step that the driver asks against the motion.
        car.brake = false;
    }
}
