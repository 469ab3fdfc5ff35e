/*
 * A three-target gravity switch. While the player is in its trigger, each G press negates the
 * gravity scale of three bodies and blocks player control for one second. The player's own sprite
 * is not flipped. For example, a gravityScale of 2 becomes -2, then 2 again on the next press.
 */
using System.Collections;
using UnityEngine;

public class Puzzle3Button : MonoBehaviour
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
    /// <summary>
    /// The trigger callbacks set PlayerCheck, so only presses made while the player is inside
    /// count. GetKeyDown makes each press flip the bodies once.
    /// </summary>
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
            }
        }
    }
    IEnumerator DonotMove()
    {
        GameObject.Find("Player").GetComponent<Player>().isControl = false;
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Player>().isControl = true;
    }
    
}
