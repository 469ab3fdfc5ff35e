/*
 * The same switch as GravityButton, but it does not mirror the player. G inside the trigger
 * negates the gravity scale of two target bodies and blocks player control for one second. For
 * example, 0.5 becomes -0.5 on the first press and 0.5 again on the next.
 */
using System.Collections;
using UnityEngine;

public class GravityButton2 : MonoBehaviour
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
                StartCoroutine(DonotMove());
                targetObject1.GetComponent<Rigidbody2D>().gravityScale *= -1;
                targetObject2.GetComponent<Rigidbody2D>().gravityScale *= -1;
            }
        }
    }
    /// <summary>
    /// The player is found by object name, so the player object must be named Player for control to
    /// be blocked and restored.
    /// </summary>
    IEnumerator DonotMove()
    {
        GameObject.Find("Player").GetComponent<Player>().isControl = false;
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Player>().isControl = true;
    }
}
