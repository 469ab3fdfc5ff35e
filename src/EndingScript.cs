/*
 * Plays the ending when the player walks into this trigger. Fadein darkens Panel, then fades
 * Panel2 away over the end image, and three seconds later it sets EndSceneNow and EndingSceneNow.
 * From then on Update asks the ChatBox Chatmanager to show the ending sentences while the player
 * stays inside and no text is typing. It marks the chat finished on a frame where typing is false.
 * A finished chat starts FinalScene once, which covers the screen with Panel3 and then shows the
 * title button, whose GoToTitle passes control to the Manager's Scenechange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndingScript : MonoBehaviour
{
    float F_time = 1f;
    [TextArea(3, 10)]
    public string[] sentences;
    public bool ChatGo;
    public bool ChatStartNow;
    public bool EndSceneNow;
    public bool ChatFinish;
    public Image Panel;
    public Image Panel2;
    public Image Panel3;
    public float time;
    public GameObject TitleButton;
    public Image endimage;
    public bool EndingSceneNow;
    public bool check;

    private void Start()
    {
        ChatGo = false;
        ChatStartNow = false;
        EndSceneNow = false;
        TitleButton.SetActive(false);
        ChatFinish = false;
        EndingSceneNow = false;
        check = false;

    }
    void Update()
    {
        ChatOn();
        ChatCheck();
        TitleButtonOn();
        FinalSceneOn();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = true;
            // Each entry starts another Fadein, so leaving and entering again runs the fade again.
            StartCoroutine(Fadein());
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = false;
        }
    }

    void FinalSceneOn()
    {
        if (ChatFinish && EndingSceneNow)
        {
            // FinalScene clears EndingSceneNow on its first step, so this check does not start it
            // again on later frames.
            StartCoroutine(FinalScene());
        }
    }

    void ChatCheck()
    {
        // ChatStartNow copies the typing flag each frame. ChatOn runs before this check in Update,
        // so it reads the value from the previous frame.
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
        {
            ChatStartNow = true;
        }
        else if (!GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
        {
            ChatStartNow = false;
        }
    }
    void ChatOn()
    {
        if (EndSceneNow && ChatGo && !ChatStartNow && !ChatFinish)
        {
            // This call repeats on every frame the conditions hold, until typing turns true or
            // ChatFinish is set.
            Chatmanager.instance.BringString(sentences);
        }
    }

    public void TitleButtonOn()
    {
        if(EndSceneNow)
        {
            if(!GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
            {
                ChatFinish = true;
            }
        }
    }



    public void GoToTitle()
    {
       GameObject.Find("Manager").GetComponent<Scenechange>().BacktoTitleOn();
       TitleButton.SetActive(false);
    }

    IEnumerator Fadein()
    {
        Panel.gameObject.SetActive(true);
        time = 0f;
        Color alpha = Panel.color;
        while (alpha.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha.a = Mathf.Lerp(0, 1, time);
            Panel.color = alpha;
            yield return null;
        }
        Panel2.gameObject.SetActive(true);
        endimage.gameObject.SetActive(true);
        time = 0f;
        Color alpha2 = Panel2.color;
        while (alpha2.a > 0f)
        {
            time += Time.deltaTime / F_time;
            alpha2.a = Mathf.Lerp(1, 0, time);
            Panel2.color = alpha2;
            yield return null;
        }
        yield return new WaitForSeconds(3f);
        EndSceneNow = true;
        EndingSceneNow = true;
    }
     IEnumerator FinalScene()
    {
        EndingSceneNow = false;
        Panel3.gameObject.SetActive(true);
        time = 0f;
        Color alpha2 = Panel3.color;
        while (alpha2.a < 1f)
        {
            time += Time.deltaTime / F_time;
            alpha2.a = Mathf.Lerp(0, 1, time);
            Panel3.color = alpha2;
            yield return null;
        }
        endimage.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        TitleButton.SetActive(true);
    }
}
