using UnityEngine;

/// <summary>
/// The brake lights, shown while the car brakes.
/// </summary>
[System.Serializable]
public class Lighting
{
    public GameObject brakeLights;

    public void Main(CarController car)
    {
        brakeLights.SetActive(car.brake);
    }
}
