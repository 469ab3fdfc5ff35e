/*
 * Pulses the attached 2D light between 0.1 and 0.4 forever, starting once from Start. Each cycle
 * takes about one second to rise, holds for one second, takes about one second to fall, and then
 * repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class InteractionLight : MonoBehaviour
{
    float F_time = 1f;
    public float time;
    Light2D light;
    // Start is called before the first frame update
    void Start()
    {
        light = GetComponent<Light2D>();
        StartCoroutine(Effect());
    }

    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator Effect()
    {
        while (true)
        {
            time = 0;
            while (light.intensity < 0.4f)
            {
                time += Time.deltaTime / F_time;
                // Lerp clamps time at 1, so intensity lands exactly on 0.4 and the loop exits. For
                // example, halfway through, a time of 0.5 gives 0.25.
                light.intensity = Mathf.Lerp(0.1f, 0.4f, time);
                yield return null;
            }

            yield return new WaitForSeconds(1f);

            time = 0;
            while (light.intensity > 0.1f)
            {
                time += Time.deltaTime / F_time;
                light.intensity = Mathf.Lerp(0.4f, 0.1f, time);
                yield return null;
            }
            yield return null;
        }
    }
}
