/*
 * Powers a machine once the fuse has been picked up. From then on the machine shows its
 * SubSentence lines instead of its Sentence lines. A G press while the player is in its trigger
 * sets FuseOn and plays the machine sound. Other objects read FuseOn to unlock a door and to skip
 * a camera shot.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class ControllerOnfuse : MonoBehaviour
{
    public bool FuseOn;
    public bool PlayerOn;
    public AudioSource MachineSound;
    // Start is called before the first frame update
    void Start()
    {
        FuseOn = false;
        PlayerOn = false;
        MachineSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        EquipFuse();
    }
    public void EquipFuse()
    {
        if (GameObject.Find("fuse").GetComponent<Fuse>().Colfuse)
        {
            gameObject.GetComponent<SubSentence>().enabled = true;
            gameObject.GetComponent<Sentence>().enabled = false;
        }
        // GetKeyDown is true only on the frame of the press, so holding G does not replay the
        // sound every frame.
        if(GameObject.Find("fuse").GetComponent<Fuse>().Colfuse && PlayerOn && Input.GetKeyDown(KeyCode.G))
        {
            FuseOn = true;
            MachineSound.Play();
        }
    }
    /// <summary>
    /// Stay sets PlayerOn every physics step the player is inside, alongside Enter.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            PlayerOn = true;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            PlayerOn = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            PlayerOn = false;
        }
    }
}
