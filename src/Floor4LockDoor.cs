using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Turns off the locked-door lines once the player holds the key.
/// </summary>
public class Floor4LockDoor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Floor4DoorOn();
    }
    public void Floor4DoorOn()
    {
        // Needs an object named key that has Key3.
        if (GameObject.Find("key").GetComponent<Key3>().HaveKey)
        {
            gameObject.GetComponent<Sentence>().enabled = false;
        }
    }
}
