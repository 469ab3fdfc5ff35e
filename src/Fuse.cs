using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Picking up the fuse hides it at once; the collider and lights are removed once dialogue opens.
/// </summary>
public class Fuse : MonoBehaviour
{
    public bool Colfuse;
    public AudioSource fuseSound;
    // Start is called before the first frame update
    void Start()
    {
        Colfuse = false;
        fuseSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        HideFuse();
        fuseSound.volume = GameObject.Find("Manager").GetComponent<Scenechange>().volumeData;
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // Held G is read every frame in the trigger; the fuse is taken, and its sound played, once.
        if ((col.tag == "Player") && (Input.GetKey(KeyCode.G)) && !Colfuse)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            Colfuse = true;
            fuseSound.Play();
        }
    }
    public void HideFuse()
    {
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing && Colfuse)
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // Needs objects named fuzeLight and fuzeLight2.
            GameObject.Find("fuzeLight").GetComponent<Light2D>().enabled = false;
            GameObject.Find("fuzeLight2").GetComponent<Light2D>().enabled = false;
        }
    }
}
