/*
 * Moves and animates the player character and tracks what it touches. Update reads raw input axes:
 * horizontal input moves the player and sets facing through the sign of scale.x, and vertical
 * input moves the player only while ladderOn is true. Ladders zero gravity and slow movement.
 * Tagged walls set moveSpeed to 0 or 2.5 depending on which way the player faces. "interaction"
 * triggers set PlayerInteraction. Other scripts clear isControl to freeze input during dialogue,
 * camera shots and gravity flips.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float moveSpeed;

    /// <summary>
    /// True when the player last faced right.
    /// </summary>
    public bool Playerdirection;
    /// <summary>
    /// True after up input and false after down input; the TopWall and BottomWall checks use it.
    /// </summary>
    public bool PlayerUpDown;

    public Animator anim;

    public bool isControl;
    public bool ladderOn;

    private Rigidbody2D playerRigidbody;

    public bool CanPotalInput;

    public bool PlayerInteraction;

    public AudioSource Walksound;

    void Start()
    {
        Walksound.mute = true;
        anim = GetComponent<Animator>();
        isControl = true;
        Playerdirection = true;
        PlayerUpDown = true;
        ladderOn = false;
        CanPotalInput = true;
        playerRigidbody = GetComponent<Rigidbody2D>();
        PlayerInteraction = false;
    }

    void Update()
    {
        PlayerMove();
        ReturnSpeed();
        // Each frame, the volume follows the volumeData value held by the Manager object.
        Walksound.volume = GameObject.Find("Manager").GetComponent<Scenechange>().volumeData;
    }

    void PlayerMove()
    {
        if (isControl)
        {
            // For keyboard input GetAxisRaw gives -1, 0 or 1. At moveSpeed 2.5 and 60 fps, one
            // frame moves about 0.042 units.
            if (Input.GetAxisRaw("Horizontal") > 0 || Input.GetAxisRaw("Horizontal") < 0)
            {
                transform.Translate(new Vector3(Input.GetAxisRaw("Horizontal") * moveSpeed * Time.deltaTime, 0, 0));
            }
            // && binds tighter than ||, so this reads as (up and on a ladder) or (down and on a
            // ladder).
            if (Input.GetAxisRaw("Vertical") > 0 && ladderOn || Input.GetAxisRaw("Vertical") < 0 && ladderOn)
            {
                transform.Translate(new Vector3(0, Input.GetAxisRaw("Vertical") * moveSpeed * Time.deltaTime, 0));
            }
            if (Input.GetAxisRaw("Horizontal") > 0)
            {
                Playerdirection = true;
                anim.SetBool("run", true);
                Vector3 scale = transform.localScale;
                // Setting the sign of scale.x mirrors the sprite without changing its size. Using
                // Abs means repeated frames keep the same facing instead of flipping back and
                // forth.
                scale.x = Mathf.Abs(scale.x);
                transform.localScale = scale;
                Walksound.mute = false;
            }
            else if (Input.GetAxisRaw("Horizontal") < 0)
            {
                Playerdirection = false;
                anim.SetBool("run", true);
                Vector3 scale = transform.localScale;
                scale.x = -Mathf.Abs(scale.x);
                transform.localScale = scale;
                Walksound.mute = false;
            }
            else
            {
                anim.SetBool("run", false);
                Walksound.mute = true;
            }
            // The climb animation plays on any vertical input, even when the player is not on a
            // ladder.
            if (Input.GetAxisRaw("Vertical") > 0)
            {
                PlayerUpDown = true;
                anim.SetBool("Clim", true);
            }
            else if (Input.GetAxisRaw("Vertical") < 0)
            {
                PlayerUpDown = false;
                anim.SetBool("Clim", true);
            }
            else anim.SetBool("Clim", false);
        }
    }
    /// <summary>
    /// A left or right arrow press sets PlayerUpDown back to true. After that, a BottomWall contact
    /// sets moveSpeed to 2.5 and a TopWall contact sets it to 0.
    /// </summary>
    void ReturnSpeed()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!PlayerUpDown)
            {
                PlayerUpDown = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!PlayerUpDown)
            {
                PlayerUpDown = true;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag== "interaction")
        {
            PlayerInteraction = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "ladder")
        {
            // Zero gravity keeps the body from sliding down while on the ladder, and moveSpeed 1
            // slows movement on both axes.
            GetComponent<Rigidbody2D>().gravityScale = 0;
            ladderOn = true;
            moveSpeed = 1.0f;
            anim.SetBool("LadderSet", true);
        }
    }
    /// <summary>
    /// Touching a wall the player faces stops movement, and facing away restores 2.5. For example,
    /// against a LeftWall while facing left, moveSpeed stays 0 until a right press sets
    /// Playerdirection to true.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.tag == "LeftWall" && !Playerdirection)
        {
            moveSpeed = 0f;
        }else if(collision.transform.tag == "LeftWall" && Playerdirection)
        {
            moveSpeed = 2.5f;
        }
        if (collision.transform.tag == "RightWall" && Playerdirection)
        {
            moveSpeed = 0f;
        }
        else if(collision.transform.tag == "RightWall" && !Playerdirection)
        {
            moveSpeed = 2.5f;
        }
        if (collision.transform.tag == "TopWall" && PlayerUpDown)
        {
            moveSpeed = 0f;
        }else if(collision.transform.tag == "TopWall" && !PlayerUpDown)
        {
            moveSpeed = 2.5f;
        }
        if (collision.transform.tag == "BottomWall" && !PlayerUpDown)
        {
            moveSpeed = 0f;
        }
        else if(collision.transform.tag == "BottomWall" && PlayerUpDown)
        {
            moveSpeed = 2.5f;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "ladder")
        {
            // Leaving a ladder sets gravityScale to 0.5 and moveSpeed to 2.5, rather than
            // restoring whatever values they had before.
            GetComponent<Rigidbody2D>().gravityScale = 0.5f;
            ladderOn = false;
            moveSpeed = 2.5f;
            anim.SetBool("LadderSet", false);
        }
        if (collision.tag == "interaction")
        {
            PlayerInteraction = false;
        }


    }
    /// <summary>
    /// Negating scale.y draws the player upside down; a second call restores it.
    /// </summary>
    public void GravityOn()
    {
        Vector3 scale = transform.localScale;
        scale.y = scale.y * -1;
        transform.localScale = scale;
    }
}
