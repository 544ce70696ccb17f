using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Generic player movement in 2D, relies on Animation class to use idle, move, and "what state is Bevin facing"

    public float moveSpeed;
    private Animator anim;
    private Rigidbody2D myRigidbody;
    private bool playerMoving;
    private Vector2 lastMove;
    public bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // When movement is locked, the player stops and the animator shows it standing.
        if (!canMove)
        {
            myRigidbody.velocity = new Vector2(0f, 0f);
            anim.SetBool("PlayerMoving", false);
            return;
        }

        playerMoving = false;


        // Axis values within ±0.5 count as idle. Beyond that, the raw axis value times moveSpeed
        // becomes the velocity on that axis.
        if ((Input.GetAxisRaw("Horizontal") > 0.5f || Input.GetAxisRaw("Horizontal") < -0.5f))
        {
            myRigidbody.velocity = new Vector2(Input.GetAxisRaw("Horizontal") * moveSpeed, myRigidbody.velocity.y);       
            playerMoving = true;
            lastMove = new Vector2(Input.GetAxisRaw("Horizontal"), 0f);
        }

        if ((Input.GetAxisRaw("Vertical") > 0.5f || Input.GetAxisRaw("Vertical") < -0.5f))
        {
            myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, Input.GetAxisRaw("Vertical") * moveSpeed);           
            playerMoving = true;
            // Vertical is checked after horizontal, so a diagonal input leaves lastMove facing up
            // or down.
            lastMove = new Vector2(0f, Input.GetAxisRaw("Vertical"));

        }

        // Each axis is zeroed on its own. A value of exactly ±0.5 matches neither this test nor
        // the one above, so that axis keeps its previous velocity.
        if (Input.GetAxisRaw("Horizontal") < 0.5f && Input.GetAxisRaw("Horizontal") > -0.5f)
        {
            myRigidbody.velocity = new Vector2(0f, myRigidbody.velocity.y);
        }

        if (Input.GetAxisRaw("Vertical") < 0.5f && Input.GetAxisRaw("Vertical") > -0.5f)
        {
            myRigidbody.velocity = new Vector2(myRigidbody.velocity.x, 0f);
        }

        anim.SetFloat("MoveX", Input.GetAxisRaw("Horizontal"));
        anim.SetFloat("MoveY", Input.GetAxisRaw("Vertical"));
        anim.SetBool("PlayerMoving", playerMoving);
        anim.SetFloat("LastMoveX", lastMove.x);
        anim.SetFloat("LastMoveY", lastMove.y);
    }
}
