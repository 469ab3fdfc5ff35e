/*
 * Plays a one-time camera shot when the player enters the trigger before the machine is powered.
 * It freezes control, switches from mainCam to vituralCam with a three-second blend, and holds the
 * shot. It then switches back, restores control and the default blend time, and deactivates its
 * own object.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class cinematicCamera : MonoBehaviour
{
    public GameObject vituralCam;
    public GameObject mainCam;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {   

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Once EController's FuseOn is true, entering the trigger no longer starts the shot.
        if(other.CompareTag("Player") && !GameObject.Find("EController").GetComponent<ControllerOnfuse>().FuseOn)
        {
            StartCoroutine(cineCamera());
        }

        
    }
    public void CinemaOn()
    {
       
    }

    IEnumerator cineCamera()
    {
        GameObject.Find("Player").GetComponent<Player>().isControl = false;
        GameObject.Find("Main Camera").GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 3f;
        mainCam.SetActive(false);
        vituralCam.SetActive(true);
        // The five-second wait includes the three-second blend, leaving about two seconds on the
        // shot itself.
        yield return new WaitForSeconds(5f);
        vituralCam.SetActive(false);
        mainCam.SetActive(true);
        // The blend time is reset to 0.5 only after this wait, so the switch back to mainCam also
        // uses the three-second blend.
        yield return new WaitForSeconds(1f);
        GameObject.Find("Player").GetComponent<Player>().isControl = true;
        GameObject.Find("Main Camera").GetComponent<CinemachineBrain>().m_DefaultBlend.m_Time = 0.5f;

        // Deactivating this object keeps the trigger from starting the shot again.
        gameObject.SetActive(false);
    }
}
