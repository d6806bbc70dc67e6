// Stand-in for the outside script MapCanvasController, the minimap on the MiniMap object: the
// transform that the map follows.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
