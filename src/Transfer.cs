using UnityEngine;

public class Transfer : MonoBehaviour
{
    //This script must be added to an object that the player collides with in game.

    public Transfer()
    {

    }
    void Start()
    {
        
    }

    //When the player makes contact with the objct it will move from 1 point to another point.
    private void OnTriggerEnter2D(Collider2D _collision)
    {
        if (_collision.CompareTag("Player"))
        {
            // Sets the transform to a constant world position. The move does not go through the
            // Rigidbody.
            _collision.gameObject.transform.position = new Vector3(-1, -47.5f, 0);
        }
    }
}
