/*
 * Draws a title box with Play and Quit buttons until play is set; Play sets it and loads level1,
 * Quit exits.
 */
using UnityEngine;

[System.Serializable]
public partial class EndlessRunnerMenu : MonoBehaviour
{
	public EndlessRunnerMenu ()
	{
		maxpoints = 5;
	}

	public virtual void OnGUI ()
	{
		if (!play) {
			GUI.Box (new Rect (425, 60, 270, 40), "EndLess Runner");
			// Buttons scale with screen size, unlike the fixed-pixel title box.
			if (GUI.Button (new Rect ((Screen.width / 2.6f), (Screen.height / 2.8f), (Screen.width / 4), (Screen.height / 10)), "Play")) {
				play = true;
				Application.LoadLevel ("level1");
			}
			if (GUI.Button (new Rect ((Screen.width / 2.6f), (Screen.height / 1.7f), (Screen.width / 4), (Screen.height / 10)), "Quit")) {
				Application.Quit ();
			}
		}
	}
}
