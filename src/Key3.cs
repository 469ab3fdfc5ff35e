using UnityEngine;

/// <summary>
/// HaveKey follows ColKey; once set, both stay true.
/// </summary>
public class Key3 : MonoBehaviour
{
    public bool ColKey;
    public bool HaveKey;
    public AudioSource Key3Sound;
    // Start is called before the first frame update
    void Start()
    {
        ColKey = false;
        HaveKey = false;
        Key3Sound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        HideKey();
        Key3Sound.volume = GameObject.Find("Manager").GetComponent<Scenechange>().volumeData;
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // Held G is read every frame in the trigger; the key is taken, and its sound played, once.
        if (col.tag == "Player" && Input.GetKey(KeyCode.G) && !ColKey)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            ColKey = true;
            Key3Sound.Play();
        }
    }
    public void HideKey()
    {
        // The collider only turns off once a dialogue is running after pickup.
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing && ColKey)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled =false;
        }
        if(ColKey)
        {
            HaveKey = true;
        }
    }
}
