using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Turns off the elevator lock lines once the fuse is in.
/// </summary>
public class LockDoorOn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ElevatorOn();
    }
    public void ElevatorOn()
    {
        // Needs an object named EController that has ControllerOnfuse.
        if (GameObject.Find("EController").GetComponent<ControllerOnfuse>().FuseOn)
        {
            gameObject.GetComponent<Sentence>().enabled = false;
        }
    }
}
