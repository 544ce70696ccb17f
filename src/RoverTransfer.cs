using UnityEngine;
using UnityEngine.SceneManagement;

public class RoverTransfer : MonoBehaviour
{
    public int LevelToLoad; // defines which scene is having the transition called on it by the button

    public void Awake()
    {
    }

    // Certain collider area is passed in, and when player makes contact with this space, the level is loaded
    public void OnTriggerEnter2D(Collider2D _collision)
    {
        // Only colliders tagged Player trigger the load, which goes to LevelToLoad by build index.
        if (_collision.CompareTag("Player") )
        {
            SceneManager.LoadScene(LevelToLoad);
        }
    }
    
    // This is the function called by button clicks on various scene events, just calls the action
    public void ButtonPress()
    {
        // Always loads build index 4, whatever LevelToLoad holds.
        SceneManager.LoadScene(4);
    }
}
