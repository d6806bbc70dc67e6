using UnityEngine;

public class CheckCarSide : MonoBehaviour
{
    public bool Black;

    void Start()
    {

    }
    /// <summary>
    /// Any collider entering marks this side as blocked for exiting.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
            Black = true;
    }
    void OnTriggerExit(Collider other)
    {
       Black = false;
    }
}
