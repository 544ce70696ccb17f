using UnityEngine;
using UnityEngine.SceneManagement;

public class Transfer2 : MonoBehaviour // This separated from one to two for scene management purposes
{
    //This script must be added to an object that the player collides with in game.

    public Transfer2()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D _collision)
    {

        //When the player makes contact with the objct it will move from 1 point to another point.

        if (_collision.CompareTag("Player"))
        {
            // Constant world destination, set on the transform directly. Only colliders tagged
            // Player are moved; a destination inside another trigger fires that trigger too.
            _collision.gameObject.transform.position = new Vector3(1.5f, -21.5f, 0);

        }
    }
}
