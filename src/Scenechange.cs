/*
 * Runs the title and main scenes through one persistent manager. Awake keeps only the first
 * instance across scene loads, and Start also keeps the fade canvas and both music sources. Menu
 * buttons call ScenetoMain or BacktoTitleOn, which set a transition flag and start a fade
 * coroutine that loads the other scene behind an opaque panel. While a flag is set, Update fades
 * the old track out, mutes it, then unmutes the new track and raises it to volumeData, the volume
 * saved before the transition. The coroutine clears the flag once the old track is muted, and
 * after that Escape in the main scene opens and closes the option panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scenechange : MonoBehaviour
{
    float F_time = 1f;

    public Image Panel;
    public Image OptionPanel;
    public GameObject PanelCanvas;
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Button3;

    public GameObject SoundBar;
    public GameObject ToggleButton;
    
    public AudioSource BackGroundSource;
    public AudioSource MainSource;

    public GameObject BackButton;
    public bool SceneChangeOn;
    public bool SceneChangeOn2;
    private float time;
    public float volumeData;
    public bool SceneTitle;
    public bool MainScene;
    public bool OptionOnNow;
    public bool ComeBack;
    /// <summary>
    /// FindObjectsOfType counts active instances in the loaded scenes, so when a loaded scene
    /// brings a second copy, the count is 2 and that new copy destroys itself.
    /// </summary>
    private void Awake() {
        if(FindObjectsOfType<Scenechange>().Length == 1)
        {
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(PanelCanvas);
        DontDestroyOnLoad(BackGroundSource);
        DontDestroyOnLoad(MainSource);
        SoundBar.SetActive(false);
        ToggleButton.SetActive(false);
        BackButton.SetActive(false);
        SceneChangeOn = false;
        SceneChangeOn2 = false;
        // The main track starts muted, and Update unmutes it only after the title track has faded
        // to silence.
        MainSource.mute = true;
        SceneTitle = true;
        MainScene = false;
        OptionPanel.gameObject.SetActive(false);
        OptionOnNow = false;
        ComeBack = false;
    }

    // Update is called once per frame
    void Update()
    {
        // volumeData is refreshed only while no transition runs, so it keeps the level from before
        // the transition as the target for the incoming track.
        if(SceneChangeOn == false && SceneTitle == true && SceneChangeOn2 == false )
        {
            volumeData = BackGroundSource.volume;
        }
        if(SceneChangeOn == false && MainScene == true && SceneChangeOn2 == false )
        {
            volumeData = MainSource.volume;
        }
        // AudioSource.volume is clamped to the range 0 to 1, so this subtraction stops at exactly
        // 0 and the equality tests below succeed. At volume 1 the fade-out takes four seconds.
        if(SceneChangeOn && BackGroundSource.volume != 0f)
        {
            BackGroundSource.volume = BackGroundSource.volume - Time.deltaTime * 0.25f;
        }
        if(BackGroundSource.volume == 0f && SceneChangeOn == true)
        {
            BackGroundSource.mute = true;
            BackGroundSource.volume = 0f;
        }
        if(SceneChangeOn2 && MainSource.volume != 0f)
        {
            MainSource.volume = MainSource.volume - Time.deltaTime * 0.25f;
        }
        if(SceneChangeOn2 == true && MainSource.volume == 0f)
        {
            MainSource.mute = true;
            MainSource.volume = 0f;
        }

      
        
        // The incoming track rises by 0.2 per second while it is at or below volumeData, so it can
        // end one step above it. For a volumeData of 0.5 the rise takes about 2.5 seconds.
        if(SceneChangeOn == true && BackGroundSource.mute == true)
        {
            MainSource.mute = false;
            if(MainSource.volume <= volumeData)
            {
            MainSource.volume += Time.deltaTime * 0.2f;
            }
        }
    
        if(SceneChangeOn2 == true && MainSource.mute == true)
        {
            BackGroundSource.mute = false;
            if(BackGroundSource.volume <= volumeData)
            {
            BackGroundSource.volume += Time.deltaTime * 0.2f;
            }
        }

        OptionActive();
        OptionUnAtive();
    }
    public void OptionActive()
    {
        // GetKeyDown is true on the press frame only; the 0.1 s delay before OptionOnNow flips stops
        // open and close in the same press.
        if(Input.GetKeyDown(KeyCode.Escape) && MainScene == true && !OptionOnNow && !GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
        {
            OptionPanel.gameObject.SetActive(true);
            ToggleButton.SetActive(true);
            SoundBar.SetActive(true);
            StartCoroutine(waitOptionEnd());
        }
    }
    public void OptionUnAtive()
    {
        // Closing does not check the chat box, while opening does.
        if(Input.GetKeyDown(KeyCode.Escape) && MainScene == true && OptionOnNow == true)
        {
            OptionPanel.gameObject.SetActive(false);
            ToggleButton.SetActive(false);
            SoundBar.SetActive(false);
            StartCoroutine(waitOptionStart());
        }
    }
    public void BacktoTitleOn()
    {
        SceneChangeOn2 = true;
       StartCoroutine(ToTitleFadeFlow());
    }
    /// <summary>
    /// Sets the track of the current scene, and on the next frame without a transition Update
    /// copies that value into volumeData.
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        if(SceneTitle == true)
        {
        BackGroundSource.volume = volume;
        }
        else if(MainScene == true)
        {
        MainSource.volume = volume;
        }
        
    }
    public void ScenetoMain()
    {
        SceneChangeOn = true;
        StartCoroutine(FadeFlow());
    }
    public void GoBackTitle()
    {
       BackButton.SetActive(false);
       SoundBar.SetActive(false);
       ToggleButton.SetActive(false);
       Button1.SetActive(true);
       Button2.SetActive(true);
       Button3.SetActive(true);
    }
    public void GameOption()
    {
        BackButton.SetActive(true);
        ToggleButton.SetActive(true);
        SoundBar.SetActive(true);
        // Button2 stays visible in the option view, and GoBackTitle shows all three buttons again.
        Button3.SetActive(false);
        Button1.SetActive(false);
    }
    public void GameExit()
    {
        Application.Quit();
    }

    IEnumerator FadeFlow()
    { 
        Panel.gameObject.SetActive(true);
        time = 0f;
        Color alpha = Panel.color;
        while(alpha.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(0, 1, time);
            Panel.color = alpha;
            yield return null;
        }
        time = 0f;
        yield return new WaitForSeconds(1f);
        ComeBack = false;
        Button1.SetActive(false);
        Button2.SetActive(false);
        Button3.SetActive(false);
        // LoadScene takes effect once this frame ends. This object and PanelCanvas persist, so the
        // coroutine keeps running and the fade-out plays over the new scene.
        SceneManager.LoadScene("SampleScene");
        while(alpha.a > 0f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(1, 0, time);
            Panel.color = alpha;
            yield return null;
        }
        Panel.gameObject.SetActive(false);
        yield return null;
        while (!BackGroundSource.mute) yield return null;
        // Flags change after the fade-out and once the title track is muted, so volumeData is not
        // re-read during the cross-fade.
        SceneTitle = false;
        MainScene = true;
        SceneChangeOn = false;

    }
    IEnumerator ToTitleFadeFlow()
    { 
        Panel.gameObject.SetActive(true);
        time = 0f;
        Color alpha = Panel.color;
        while(alpha.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(0, 1, time);
            Panel.color = alpha;
            yield return null;
        }
        time = 0f;
        yield return new WaitForSeconds(1f);
        // Closing the option panel and clearing OptionOnNow here means the next visit to the main
        // scene starts with the menu closed.
        OptionPanel.gameObject.SetActive(false);
        OptionOnNow = false;
        ToggleButton.SetActive(false);
        SoundBar.SetActive(false);
        // The title buttons are turned back on before the load, so the persistent menu shows them
        // when TitleScene appears.
        Button1.SetActive(true);
        Button2.SetActive(true);
        Button3.SetActive(true);
        SceneManager.LoadScene("TitleScene");
        while(alpha.a > 0f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(1, 0, time);
            Panel.color = alpha;
            yield return null;
        }
        Panel.gameObject.SetActive(false);
        yield return null;
        while (!MainSource.mute) yield return null;
        SceneTitle = true;
        MainScene = false;
        // Clearing SceneChangeOn2 ends the title fade-in.
        SceneChangeOn2 = false;

    }
    IEnumerator waitOptionEnd()
    {
        yield return new WaitForSeconds(0.1f);
        // Until this line sets OptionOnNow, another Escape cannot close the panel and only runs
        // OptionActive again.
        OptionOnNow = true;
    }
    IEnumerator waitOptionStart()
    {
        yield return new WaitForSeconds(0.1f);
        OptionOnNow = false;
    }
}
