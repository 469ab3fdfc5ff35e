/*
 * A lock that opens once the card key has been taken. After that, its Sentence lines are switched
 * off, and holding G inside the trigger sets ColCard. From then on, Update keeps its collider
 * disabled.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class Lock4 : MonoBehaviour
{
    public bool ColCard;
    // Start is called before the first frame update
    void Start()
    {
        ColCard = false;
    }

    // Update is called once per frame
    void Update()
    {
        HideLock();
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // The card key is looked up by the object name "cardKey" on every physics step that
        // something stays in the trigger.
        if (GameObject.Find("cardKey").GetComponent<CardKey4>().ColCardKey)
        {
            gameObject.GetComponent<Sentence>().enabled = false;
            if (col.tag == "Player" && Input.GetKey(KeyCode.G))
            {
                ColCard = true;
            }
        }
    }
    public void HideLock()
    {
        if (ColCard)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
