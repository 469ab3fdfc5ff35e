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
    public void ChangeScreen(bool fullScreen)
    {
        if (fullScreen == true)
        {
            Screen.SetResolution(1920, 1080, true);
        }
        else if (fullScreen == false)
        {
            Screen.SetResolution(1280, 720, false);
        }
    }
}
