using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Rotation : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler // This script should be attached to a UI Image that is the background for this control.
    {
        public int MovementRange = 100;             // This is the radius the background circle.
        public AxisOption axesToUse = AxisOption.Both;            // Options for which axes to use
        public string horizontalAxisName = "Horizontal"; //Variables for horizontal axis.
        public string verticalAxisName = "Vertical"; //Variables for vertical axis.

        public Transform player;
        public Vector3 m_StartPos;
        bool m_UseX; // Toggle for using the x axis
        bool m_UseY; // Toggle for using the Y axis
        CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis; // Reference to the joystick in the cross platform input
        CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis; // Reference to the joystick in the cross platform input
        int deltaX;
        int deltaY;
        Vector3 newPos;
    
        void Start()
        {
            m_StartPos = transform.position;
        }


        /// <summary>
        /// OnEnable runs before Start, and again on each later activation, so the axes are created here.
        /// </summary>
        void OnEnable()
        {
            CreateVirtualAxes ();
        }


        void UpdateVirtualAxes(Vector3 value)
        {
            // Offset from the start position is scaled by MovementRange, so a full drag maps to
            // about plus or minus 1.
            Vector3 delta = m_StartPos - value;
            delta.y = -delta.y;
            delta /= MovementRange;
            if (m_UseX) {
                // The horizontal sign is flipped back so a drag to the right gives a positive
                // value.
                m_HorizontalVirtualAxis.Update (-delta.x);

            }

            if (m_UseY) {
                m_VerticalVirtualAxis.Update (delta.y);
            }
        }


        void CreateVirtualAxes()
        {
            // set axes to use
            m_UseX = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal);
            m_UseY = (axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical);
            
            // create new axes based on axes to use
            if (m_UseX) {
                m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis (horizontalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis (m_HorizontalVirtualAxis);
            }
            if (m_UseY) {
                m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis (verticalAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis (m_VerticalVirtualAxis);
            }
        }

        public void OnDrag(PointerEventData data)
        {
            newPos = Vector3.zero;

            if (m_UseX) {
                // Offsets are truncated to whole pixels and clamped; e.g. a 150 pixel drag with
                // range 100 gives 100.
                int deltaX = (int)(data.position.x - m_StartPos.x); // Difference between the start position and the dragging point
                deltaX = Mathf.Clamp (deltaX, -MovementRange, MovementRange); // Keep it within the movement range
                newPos.x = deltaX;
                player.GetComponent<Player> ().deltaX = deltaX;

            }

            if (m_UseY) {
                int deltaY = (int)(data.position.y - m_StartPos.y);
                deltaY = Mathf.Clamp (deltaY, -MovementRange, MovementRange);
                newPos.y = deltaY;
                player.GetComponent<Player> ().deltaY = deltaY;
            }

            // The knob follows the clamped offset, so it never moves more than MovementRange per
            // axis from its start.
            transform.position = new Vector3 (m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);  // Move the control relative to its start position
            UpdateVirtualAxes (transform.position);
        }

        public void OnPointerUp(PointerEventData data) // Reset the control when the finger is released
        {
            // Zeroing the offsets stops the look rotation the moment the finger lifts.
            player.GetComponent<Player> ().deltaY = 0;
            player.GetComponent<Player> ().deltaX = 0;

            transform.position = m_StartPos;
            UpdateVirtualAxes (m_StartPos);
        }

        public void OnPointerDown(PointerEventData data) { } 

        /// <summary>
        /// Removes the axes registered in CreateVirtualAxes so their names can be registered again
        /// on the next enable.
        /// </summary>
        void OnDisable()
        {
            // remove the joysticks from the cross platform input
            if (m_UseX) {
                m_HorizontalVirtualAxis.Remove ();
            }
            if (m_UseY) {
                m_VerticalVirtualAxis.Remove ();
            }
        }
       

        public enum AxisOption // Options for which axes to use
        {
            Both, // Use both
            OnlyHorizontal, // Only Horizontal
            OnlyVertical // Only Vertical
        }
    }
}
