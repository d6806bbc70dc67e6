/*
 * Each physics step pulls the camera toward target. The gap to the target, in x and y only, sets a
 * step of gap × magnitude × deltaTime, and the position is lerped by speed toward that point plus
 * offset.
 */
using UnityEngine;

public class MainCamera1 : MonoBehaviour {

	public float interpVelocity;
	public float minDistance;
	public float followDistance;

	public GameObject target;

	public Vector3 offset;

	public float magnitude;

	public Vector3 targetPos;

	public float speed;

	void Start () {
		targetPos = transform.position;
	}

	void FixedUpdate () {

		if (target)
		{
			Vector3 posNoZ = transform.position;
			posNoZ.z = target.transform.position.z;

			Vector3 targetDirection = (target.transform.position - posNoZ);

			interpVelocity = targetDirection.magnitude * magnitude;

			targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime); 
			transform.position = Vector3.Lerp( transform.position, targetPos + offset, speed);
		}
	}
}
