/*
 * Casts a ray from the main camera through the screen centre, writes the struck object's tag to
 * txt, and passes Enemy or Partner hits on to their components.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Crosshair
{
	public Text txt;
	public Transform CrosshairObj;
	public float Distance;
	public Transform target;
	RaycastHit hit;

	public Vector3 temp;

	public void CrosshairHit ()
	{


	}

	public void HitEnemy()
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		Debug.DrawLine(Camera.main.transform.position, Camera.main.transform.forward, Color.green);

		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit))
		{
			Debug.Log(hit.collider.name);
			txt.text = hit.transform.tag;

			if(hit.collider.tag=="Enemy")
			{
				txt.text = hit.transform.tag;
				// This only flags the officer; Police.Update takes off 10 health on its next frame
				// and goes back to ACTION.
				hit.transform.GetComponent<Police>().enemyState = Police.EnemyState.GET_HIT;
			}
			else if(hit.collider.tag=="Partner")
			{
				txt.text = hit.transform.tag;
				hit.transform.root.GetComponent<Partner>().GetHit();
			}
		}
	}
}
