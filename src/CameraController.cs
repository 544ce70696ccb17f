using UnityEngine;

public class CameraController : MonoBehaviour
{
    // The camera that HUDMenu and Sleep look up; HUDMenu destroys it on the way back to the main menu.
}
