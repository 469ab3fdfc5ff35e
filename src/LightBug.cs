/*
 * Pulses the attached 2D light between 0.4 and 1.4 without end. Each cycle ramps up over about
 * F_time seconds, holds at 1.4 for two seconds, ramps down to 0.4, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class LightBug : MonoBehaviour
{
    public float time;
    float F_time = 1f;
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
            while (light.intensity < 1.4f)
            {
                time += Time.deltaTime / F_time;
                // With time at 0.25 the intensity is 0.4 + 0.25 × 1.0 = 0.65. When time reaches 1
                // the intensity is exactly 1.4, which ends the loop.
                light.intensity = Mathf.Lerp(0.4f, 1.4f, time);
                yield return null;
            }

            yield return new WaitForSeconds(2f);

            time = 0;
            while (light.intensity > 0.4f)
            {
                time += Time.deltaTime / F_time;
                light.intensity = Mathf.Lerp(1.4f, 0.4f, time);
                yield return null;
            }
            yield return null;
        }
    }
}
