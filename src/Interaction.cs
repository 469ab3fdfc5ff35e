/*
 * Blinks a separate interaction light while the player stands in an "interaction" trigger. Update
 * watches the player's PlayerInteraction flag. When the flag turns on, Update shows InterLight and
 * starts a fresh blink loop; when it turns off, Update hides the light and clears CoroutineNow so
 * the loop stops. Each pass waits 0.2 s, fades InterLight up to 0.4 over about a second, waits
 * again, fades it down to 0, and waits once more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Interaction : MonoBehaviour
{
    float F_time = 1f;
    public Light2D InterLight;
    Light2D light;
    public float time;
    public bool CoroutineNow;
    /// <summary>
    /// Holds the running loop, so a restart can stop a loop that is still finishing its pass.
    /// </summary>
    Coroutine effect;
    // Start is called before the first frame update
    void Start()
    {
        light = GetComponent<Light2D>();
        CoroutineNow = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("Player").GetComponent<Player>().PlayerInteraction && CoroutineNow == false)
        {
            InterLight.gameObject.SetActive(true);
            CoroutineNow = true;
            if (effect != null) StopCoroutine(effect);
            effect = StartCoroutine(Effect());
        }
        // Clearing CoroutineNow ends the loop after its current pass, and hides the light; a new
        // entry stops that pass first.
        if (GameObject.Find("Player").GetComponent<Player>().PlayerInteraction == false)
        {
            InterLight.gameObject.SetActive(false);
            CoroutineNow = false;
        }
    }
    IEnumerator Effect()
    {
        while (CoroutineNow == true)
        {
            yield return new WaitForSeconds(0.2f);
            time = 0;
            // If InterLight is already at 0.4 or above, this fade-up is skipped and the pass goes
            // straight to the fade-down.
            while (InterLight.intensity < 0.4f)
            {
                time += Time.deltaTime / F_time;
                InterLight.intensity = Mathf.Lerp(0f, 0.4f, time);
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);

            time = 0;
            while (InterLight.intensity > 0f)
            {
                time += Time.deltaTime / F_time;
                InterLight.intensity = Mathf.Lerp(0.4f, 0f, time);
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
            yield return null;
        }
    }
}
