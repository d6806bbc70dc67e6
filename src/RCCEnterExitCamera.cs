/*
 * Casts a ray forward up to maxRayDistance each frame. On a hit it shows a prompt, and pressing E
 * sends "Action" to the hit object, which may have no receiver.
 */
using UnityEngine;

public class RCCEnterExitCamera : MonoBehaviour {

    public float maxRayDistance = 2f;
    bool showGui;


    void Update() {
        Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, forward, out hit, maxRayDistance))
        {
            showGui = true;
            if (Input.GetKeyDown(KeyCode.E))
                hit.collider.gameObject.SendMessage("Action", SendMessageOptions.DontRequireReceiver);
        }
        else
            showGui = false;
    }


    void OnGUI()
    {
        if (showGui)
            GUI.Label(new Rect(Screen.width - Screen.width / 1.7f, Screen.height - Screen.height / 1.4f, 800, 100), "Press ''E'' key to Use");

    }


}
