using UnityEngine;

public class GameScreenOption : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// true gives 1920x1080 fullscreen; false gives 1280x720 windowed.
    /// </summary>
    public void ChangeScreen(bool _bool)
    {
        if (_bool == true)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        else if (_bool == false)
        {
            Screen.SetResolution(1280, 720, false);
        }
    }
}
