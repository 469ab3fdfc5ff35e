using UnityEngine;

/// <summary>
/// The card key is only hidden once a dialogue starts after pickup.
/// </summary>
public class CardKey4 : MonoBehaviour
{
    public bool ColCardKey;
    public AudioSource KeySound;
    // Start is called before the first frame update
    void Start()
    {
        ColCardKey = false;
        KeySound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        HideCardKey();
        KeySound.volume = GameObject.Find("Manager").GetComponent<Scenechange>().volumeData;
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // GetKey is true on every frame the key is held; the card is taken, and its sound played, once.
        if (col.tag == "Player" && Input.GetKey(KeyCode.G) && !ColCardKey)
        {
            ColCardKey = true;
            KeySound.Play();
        }
    }
    public void HideCardKey()
    {
        // The sprite and collider stay on until the pickup dialogue opens.
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing && ColCardKey)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
