/*
 * Acts as a locked door that moves the player to a destination object when G is pressed inside
 * this trigger, but only after an object named key reports HaveKey through its Key3 component.
 * Each frame Update checks that flag before it runs TeleportStart and TeleportManager. It also
 * copies the Manager's Scenechange.volumeData into the unlock sound's volume, so the sound follows
 * the music setting. A press plays the unlock sound and starts the move, a two-second loading
 * panel and a delayed floor caption. These steps share teleportOn, which is copied into the
 * player's CanPotalInput.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Open4LockDoor : MonoBehaviour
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
    public AudioSource unlockSound;
    Coroutine floorNameNow;
    // Start is called before the first frame update
    void Start()
    {
        canPortal = false;
        teleportOn = false;
        // Stopping the source here keeps it silent until the first unlock.
        unlockSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        DoorOnNow();
        unlockSound.volume = GameObject.Find("Manager").GetComponent<Scenechange>().volumeData;

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            canPortal = true;
        }
    }

    public void DoorOnNow()
    {
        if(GameObject.Find("key").GetComponent<Key3>().HaveKey)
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
        if (canPortal && Input.GetKeyDown(KeyCode.G) && targetObj.GetComponent<Player>().CanPotalInput && !teleportOn)
        {
            unlockSound.Play();
            StartCoroutine(Teleport());
            StartCoroutine(loading());
            FName.text = string.Empty;
            index = 0;
            // Requires a non-empty sentences array, and only element zero is used.
            FName.text = sentences[index];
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

        yield return new WaitForSeconds(1f);
        // The move happens one second in, while the loading panel started by the same press is
        // still shown for about another second.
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
        // Waiting 2.5 seconds lets the two-second loading panel close before the caption appears.
        // Lerp clamps time to 1, so each fade ends exactly at alpha 1 or 0.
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
