/*
 * A switch the player uses with G while standing in its trigger. It negates the gravity scale of
 * two target bodies, mirrors the player vertically, and freezes player control for one second. For
 * example, a gravityScale of 1 becomes -1, and the next press restores 1.
 */
using System.Collections;
using UnityEngine;

public class GravityButton : MonoBehaviour
{
    public GameObject targetObject1;
    public GameObject targetObject2;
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
                // The coroutine runs up to its first yield right away, so control is switched off
                // in this same frame.
                StartCoroutine(DonotMove());
                targetObject1.GetComponent<Rigidbody2D>().gravityScale *= -1;
                targetObject2.GetComponent<Rigidbody2D>().gravityScale *= -1;
                // GravityOn only flips the player's scale.y; this call leaves the player's own
                // gravityScale unchanged.
                GameObject.Find("Player").GetComponent<Player>().GravityOn();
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
