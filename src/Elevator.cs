/*
 * Moves the player to a destination object when they press G inside this trigger, but only while
 * an object named EController reports its fuse as on. Each frame Update checks the fuse before it
 * runs TeleportStart and TeleportManager, so nothing reacts while the fuse is off. A press starts
 * three coroutines together: the move, a two-second loading panel, and a floor caption that fades
 * in after the panel closes. The teleportOn flag is shared by these steps and is copied each frame
 * into the player's CanPotalInput.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Elevator : MonoBehaviour
{
    public bool canPortal;

    public bool teleportOn;

    public GameObject targetObj;
    public GameObject toObj;
    public Image Panel;
    float F_time = 1f;
    public TextMeshProUGUI FName;
    public string[] sentences;
    private int index;
    public float time;
    Coroutine floorNameNow;
    // Start is called before the first frame update
    void Start()
    {
        canPortal = false;
        teleportOn = false;
    }

    // Update is called once per frame
    void Update()
    {
        ElevatorOnNow();

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            canPortal = true;
        }
    }

    public void ElevatorOnNow()
    {
        if(GameObject.Find("EController").GetComponent<ControllerOnfuse>().FuseOn)
        {
        TeleportStart();
        TeleportManager();

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            canPortal = false;
        }
    }
    public void TeleportStart()
    {
        // GetKeyDown is true only on the frame of the press, so one press starts one teleport, and
        // teleportOn blocks another press while a move is running.
        if (canPortal && Input.GetKeyDown(KeyCode.G) && targetObj.GetComponent<Player>().CanPotalInput && !teleportOn)
        {
            StartCoroutine(Teleport());
            StartCoroutine(loading());
            FName.text = string.Empty;
            index = 0;
            // Only the first sentence is shown, and the array needs at least one element or this
            // indexing throws.
            FName.text = sentences[index];
            // Stopping the previous caption keeps two fades from writing FName.color and time at
            // the same time.
            if (floorNameNow != null) StopCoroutine(floorNameNow);
            floorNameNow = StartCoroutine(FloorName());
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

        // With both one-second waits the player is frozen for about two seconds and is moved
        // halfway through, while the loading panel is still shown.
        yield return new WaitForSeconds(1f);
        targetObj.transform.position = toObj.transform.position;

        yield return new WaitForSeconds(1f);
        targetObj.GetComponent<Player>().isControl = true;

        teleportOn = false;

    }

    IEnumerator loading()
    {
        Panel.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        Panel.gameObject.SetActive(false);
    }
      IEnumerator FloorName()
    {
        yield return new WaitForSeconds(2.5f);
        FName.gameObject.SetActive(true);
        time = 0f;
        Color alpha = FName.color;
        while (alpha.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(0, 1, time);
            FName.color = alpha;
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        time = 0f;
        while (alpha.a > 0f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(1, 0, time);
            FName.color = alpha;
            yield return null;
        }
        yield return new WaitForSeconds(2.5f);
        FName.gameObject.SetActive(false);
    }
}
