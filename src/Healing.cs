using UnityEngine;

public class Healing : MonoBehaviour
{
    // Food and water left; Sleep sets them, and HUDMenu pauses this while a menu is open.
    public int foodCounter;
    public int waterCounter;
}
