// Stand-in for the Camera Filter Pack image effect "Color RGB": a camera component the game only switches
// on and off; it draws nothing here.
using UnityEngine;

public class CameraFilterPack_Color_RGB : MonoBehaviour
{
}
