using UnityEngine;

/// <summary>
/// The engine's sound: the pitch of the car's AudioSource rises with engine rpm.
/// </summary>
[System.Serializable]
public class Sound
{
    public void Main(CarController car)
    {
        car.GetComponent<AudioSource>().pitch = 0.5f + car.engine.rpm / car.engine.revLimit * 1.5f;
    }
}
