/*
 * Pulses the attached 2D light between 2 and 7 forever. Each cycle ramps up over about F_time
 * seconds, holds for 0.3 s, ramps back down, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class ScreenMoniter : MonoBehaviour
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
            while (light.intensity < 7)
            {
                time += Time.deltaTime / F_time;
                // A time of 0.2 gives 2 + 0.2 × 5 = 3. At time 1 the light reaches exactly 7 and
                // the loop ends.
                light.intensity = Mathf.Lerp(2f, 7f, time);
                yield return null;
            }

            yield return new WaitForSeconds(0.3f);

            time = 0;
            while (light.intensity > 2f)
            {
                time += Time.deltaTime / F_time;
                light.intensity = Mathf.Lerp(7, 2f, time);
                yield return null;
            }
            yield return null;
        }
    }
}
