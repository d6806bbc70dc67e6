// Stand-in for the outside script RCCCarCamera, the car camera on the main camera: the distance and
// height it keeps from the car, which the car's camera settings copy in.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance;
    public float height;
}
