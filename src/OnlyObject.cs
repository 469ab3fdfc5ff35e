using UnityEngine;

/// <summary>
/// Counts Scenechange objects, not its own type, so it survives only while exactly one Scenechange
/// exists.
/// </summary>
public class OnlyObject : MonoBehaviour
{
    private void Awake()
    {
        if (FindObjectsOfType<Scenechange>().Length == 1)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
