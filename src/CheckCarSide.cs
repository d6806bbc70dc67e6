using UnityEngine;

public class CheckCarSide : MonoBehaviour
{
    public bool Blocked;
    int inside;

    void Start()
    {

    }
    /// <summary>
    /// Any collider entering marks this side as blocked for exiting, until all that entered have left.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
            inside++;
            Blocked = true;
    }
    void OnTriggerExit(Collider other)
    {
       inside--;
       Blocked = inside > 0;
    }
}
