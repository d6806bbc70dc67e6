using UnityEngine;

public class RCCNGUIController : MonoBehaviour 
{
    // A float between 0 and 1. 0 mean's it's not pressed, 1 means it's pressed.
    public float input = 0;
    // A value that represents the speed the value changes when "pressed" or released
    public float sensitivity = 3;
    // Whether the button is pressed at the moment (read only)
    private bool pressing;

    // Use this for initialization
    void Start()
    {

    }
    // Called when the NGUI button is pressed (click) or released (unclick)
    private void OnPress(bool isPressed)
    {
        if (isPressed)
            pressing = true;
        else
            pressing = false;
    }

    /// <summary>
    /// At sensitivity 3, input takes 1/3 second to go from 0 to 1, and the same to fall back.
    /// </summary>
    void Update()
    {
        // Changes the input up or down depending on the button pressing state and sensitivity value
        if (pressing)
            input += Time.deltaTime * sensitivity;
        else
            input -= Time.deltaTime * sensitivity;

        // Clamps the input keeping it between 0 and 1
        if (input < 0)
            input = 0;
        if (input > 1)
            input = 1;
    }
}
