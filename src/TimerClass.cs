/*
 * Counts timer down by frame time and shows it as minutes:seconds on the attached Text, which
 * turns red below 50 seconds. At zero or below it freezes the game, sets AudioListener.volume to
 * 0, shows GOM and deactivates its own object, which stops its updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerClass : MonoBehaviour
{
           
    public float timer; 
    public bool timerStarted;
    public bool sheepInside;
    public bool sound = true;
    string niceTime;
    Color textColor;
    public GameObject GOM;

    void Start()
    {
        sheepInside = false;
        timerStarted = false;
        sound = true;
    }
    // Update is called once per frame
    void Update()
    {
		if (timer < 50)
        {
			gameObject.GetComponent<Text>().color = new Color(199 / 255f, 0, 0);
		}
			
        if (timer > 0)
        {
            // Whole minutes and the seconds left over; e.g. 125 shows "2:05".
            int minutes = Mathf.FloorToInt(timer / 60);
            int seconds = Mathf.FloorToInt(timer - minutes * 60);
            // The digits are computed before deltaTime is subtracted, so the text shows the value
            // from the start of the frame. The timer may end slightly negative, which the else
            // branch catches on the next frame.
            timer -= Time.deltaTime;
            niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
            gameObject.GetComponent<Text>().text = niceTime;
        }

        else
        {
            // stop the game and mute the audio
            Time.timeScale = 0;
            sound = false;
            if (!sound)
                AudioListener.volume = 0;
            GOM.SetActive(true);
            gameObject.SetActive(false);
          
        }
        if (timer <= 0)
        {
            Debug.Log("GameOver");
            timerStarted = false;
        }
    }

   
}
