/*
 * Orbits this transform around target with the mouse. Start seeds yaw and pitch from the current
 * rotation. LateUpdate adds mouse deltas, clamps the pitch, and places the camera distance units
 * back along the new rotation, after the target has moved that frame.
 */
using UnityEngine;

public class RCCCameraOrbit : MonoBehaviour {

    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    private float x = 0.0f;
    private float y = 0.0f;

    void Start()
    {
        Vector3 eulerPos = transform.eulerAngles;
        x = eulerPos.y;
        y = eulerPos.x;
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (target)

        {
            // With xSpeed 250, a Mouse X reading of 1 adds 250 × 0.02 = 5 degrees of yaw.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // With distance 10 and zero angles, the camera sits 10 units along -z from the target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps by 360 at most once, then clamps, so pitch -370 becomes -10, which lies inside
    /// -20..80.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
