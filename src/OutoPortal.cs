/*
 * Moves the player to a destination object as soon as they enter this trigger, with no key press.
 * The move and a full-screen fade run as separate coroutines that start together, and Update
 * copies teleportOn into the player's CanPotalInput every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OutoPortal : MonoBehaviour
{
    public bool canPortal;

    public bool teleportOn;

    public GameObject targetObj;
    public GameObject toObj;
    public Image Panel;
    float F_time = 1f;
    public float time;

    private void Start()
    {
        canPortal = false;
        teleportOn = false;
    }
    void Update()
    {
        TeleportManager();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            StartCoroutine(Teleport());
            StartCoroutine(FadeFlow());
        }
    }

    public void TeleportManager()
    {
        if (teleportOn)
        {
            targetObj.GetComponent<Player>().CanPotalInput = false;
        }
        else if (!teleportOn)
        {
            targetObj.GetComponent<Player>().CanPotalInput = true;
        }
    }
    IEnumerator Teleport()
    {
       yield return null;
        teleportOn = true;
        targetObj.GetComponent<Player>().isControl = false;
        targetObj.GetComponent<Player>().anim.SetBool("run", false);

        yield return new WaitForSeconds(1f);
        // The move happens about one frame plus one second after entry, when the fade-in, which
        // takes F_time seconds, has just made the panel fully opaque.
        targetObj.transform.position = toObj.transform.position;

        yield return new WaitForSeconds(1f);
        targetObj.GetComponent<Player>().isControl = true;

        teleportOn = false;

    }

    IEnumerator FadeFlow()
    { 
        Panel.gameObject.SetActive(true);
        time = 0f;
        Color alpha = Panel.color;
        while(alpha.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(0, 1, time);
            Panel.color = alpha;
            yield return null;
        }
        time = 0f;
        // The panel stays opaque for another 2.5 seconds, so control comes back at about two
        // seconds while the screen is still dark, and the panel then fades out over one second.
        yield return new WaitForSeconds(2.5f);
        while(alpha.a > 0f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(1, 0, time);
            Panel.color = alpha;
            yield return null;
        }
        Panel.gameObject.SetActive(false);
        yield return null;

    }
}
