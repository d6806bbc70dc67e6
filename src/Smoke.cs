using UnityEngine;

/// <summary>
/// The tyre smoke, shown while a wheel slips.
/// </summary>
[System.Serializable]
public class Smoke
{
    public GameObject tyreSmoke;

    public void Main(CarController car)
    {
        tyreSmoke.SetActive(car.wheelSlip);
    }
}
