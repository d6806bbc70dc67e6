using UnityEngine;

/// <summary>
/// An automatic gearbox. Gear 0 is reverse, with a negative ratio; gears 1 and up go forward and
/// shift by engine rpm.
/// </summary>
[System.Serializable]
public class Transmission
{
    public float[] gearRatios = { -3.2f, 3.6f, 2.1f, 1.4f, 1.0f, 0.8f };
    public float finalDrive = 3.4f;
    public float upShiftRpm = 5500f;
    public float downShiftRpm = 2500f;
    // Below this speed the car counts as still.
    public float stillSpeed = 1f;
    [HideInInspector]
    public int gear = 1;
    [HideInInspector]
    public float toWheelTorque;

    public void Main(CarController car)
    {
        // Reverse while the driver asks back and the car is still or rolling back; first while the
        // driver asks forward and the car is still or rolling forward.
        bool still = car.speed < stillSpeed;
        if (car.inputs.direction < 0 && (still || car.direction < 0))
            gear = 0;
        else if (gear == 0)
        {
            if (car.inputs.direction > 0 && (still || car.direction > 0))
                gear = 1;
        }
        else if (car.engine.rpm > upShiftRpm && gear < gearRatios.Length - 1)
            gear++;
        else if (car.engine.rpm < downShiftRpm && gear > 1)
            gear--;
        toWheelTorque = car.engine.torque * gearRatios[gear] * finalDrive;
    }
}
