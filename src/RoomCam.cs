/*
 * Turns the given camera object on while the player is inside this trigger and turns it off when
 * the player leaves.
 */
using UnityEngine;

public class RoomCam : MonoBehaviour
{
    public GameObject vituralCam;

    private void OnTriggerEnter2D(Collider2D other)
    {   
        if(other.CompareTag("Player"))
        {
           vituralCam.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {   
        if(other.CompareTag("Player"))
        {
           vituralCam.SetActive(false);
        }
    }
}
