/*
 * Pulses the attached 2D light forever, starting from Start. Intensity ramps from 0 to 0.6 over
 * about F_time seconds, holds for two seconds, ramps back to 0, and then repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class GravityWall : MonoBehaviour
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
            while (light.intensity < 0.6f)
            {
                // time grows by frame time divided by F_time, so at 60 fps it reaches 1 after
                // about 60 frames. Lerp clamps at 1, which puts the light exactly at 0.6 and ends
                // the loop.
                time += Time.deltaTime / F_time;
                light.intensity = Mathf.Lerp(0f, 0.6f, time);
                yield return null;
            }

            yield return new WaitForSeconds(2f);

            time = 0;
            while (light.intensity > 0f)
            {
                time += Time.deltaTime / F_time;
                light.intensity = Mathf.Lerp(0.6f, 0f, time);
                yield return null;
            }
            yield return null;
        }
    }
}
