/*
 * Shows the first sentence as a floor caption each time the player enters this trigger. After 1.5
 * seconds the caption fades in over one second, holds for two seconds, fades out, and is hidden
 * 2.5 seconds later. Leaving the trigger cuts the sequence short and hides the caption at once.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FloorName : MonoBehaviour
{
    float F_time = 1f;
    public TextMeshProUGUI FName;
    public string[] sentences;
    private int index;
    public float time;
    Coroutine floorNameNow;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            FName.text = string.Empty;
            index = 0;
            // Needs at least one sentence, or this indexing throws.
            FName.text = sentences[index];
            floorNameNow = StartCoroutine(floorName());
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Stops the caption that the entry started and hides it.
            StopCoroutine(floorNameNow);
            FName.gameObject.SetActive(false);
            time = 0f;
        }
    }

    IEnumerator floorName()
    {
        yield return new WaitForSeconds(1.5f);
        FName.gameObject.SetActive(true);
        time = 0f;
        Color alpha = FName.color;
        // The loop starts from the caption's current alpha, so if a stopped run left it at 1, the
        // fade-in is skipped and the caption appears fully opaque.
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
        time = 0f;
    }
}
