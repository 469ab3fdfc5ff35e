/*
 * Moves the player to a destination object when G is pressed while they are inside this trigger,
 * with no other condition. Every frame Update checks for the press and then copies teleportOn into
 * the player's CanPotalInput. A press starts the move, a two-second loading panel and a floor
 * caption together.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Portal : MonoBehaviour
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

    private void Start()
    {
        canPortal = false;
        teleportOn = false;
    }
    void Update()
    {
       TeleportStart();
       TeleportManager();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            canPortal = true;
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
        // TeleportManager sets CanPotalInput to the inverse of teleportOn on every frame, so both
        // this check and !teleportOn stop a press while a move is running.
        if (canPortal && Input.GetKeyDown(KeyCode.G) && targetObj.GetComponent<Player>().CanPotalInput && !teleportOn)
        {
            StartCoroutine(Teleport());
            StartCoroutine(loading());
            FName.text = string.Empty;
            index = 0;
            FName.text = sentences[index];
            if (floorNameNow != null) StopCoroutine(floorNameNow);
            // The caption handle is kept so that a later press can stop this run before it starts
            // its own.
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
        // teleportOn becomes true only on the frame after the press, after TeleportManager has
        // already run for the frame of the press.
        yield return null;
        teleportOn = true;
        targetObj.GetComponent<Player>().isControl = false;
        targetObj.GetComponent<Player>().anim.SetBool("run", false);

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
        // A 2.5-second wait places the caption after the loading panel, which closes at two
        // seconds. Each fade then takes F_time, one second, because Lerp clamps its time to 1.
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
