/*
 * Works like Puzzle3Button, but the press also mirrors the player. G inside the trigger negates
 * the gravity scale of three bodies, calls GravityOn to flip the player's scale.y, and blocks
 * control for one second.
 */
using System.Collections;
using UnityEngine;

public class Puzzle3PlayerButton : MonoBehaviour
{
    public GameObject targetObject1;
    public GameObject targetObject2;
    public GameObject targetObject3;
    public bool PlayerCheck;

    void Start()
    {
        PlayerCheck = false;
    }

    void Update()
    {
        GravityChange();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PlayerCheck = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PlayerCheck = false;
        }
    }
    public void GravityChange()
    {
        if (PlayerCheck)
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                StartCoroutine(DonotMove());
                targetObject1.GetComponent<Rigidbody2D>().gravityScale *= -1;
                targetObject2.GetComponent<Rigidbody2D>().gravityScale *= -1;
                targetObject3.GetComponent<Rigidbody2D>().gravityScale *= -1;
                // Two presses flip the player's scale.y twice and leave it upright again, just as
                // the bodies' gravity returns to its original sign.
                GameObject.Find("Player").GetComponent<Player>().GravityOn();
            }
        }
    }
    /// <summary>
    /// Control comes back one second after the press; the player is found by the object name
    /// Player.
    /// </summary>
    IEnumerator DonotMove()
    {
        GameObject.Find("Player").GetComponent<Player>().isControl = false;
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Player>().isControl = true;
    }
}
