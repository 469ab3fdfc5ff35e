/*
 * Two matching trigger components let the player start a conversation. While the player is inside
 * the trigger, a G press hands the component's lines to the dialogue manager, unless a dialogue is
 * already running. Each frame, ChatOn runs before ChatCheck, so it reads the busy flag left from
 * the previous frame. Having two types lets one object carry two sets of lines and enable one or
 * the other, as ControllerOnfuse does.
 */
using UnityEngine;
using Cinemachine;

public class Sentence : MonoBehaviour
{
    [TextArea(3, 10)]
    public string[] sentences;
    public bool ChatGo;
    public bool ChatStartNow;
    // Start is called before the first frame update
    void Start()
    {
        ChatGo = false;
        ChatStartNow = false;
    }

    // Update is called once per frame
    void Update()
    {
        ChatOn();
        ChatCheck();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = false;
        }
    }
    void ChatCheck()
    {
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
        {
            ChatStartNow = true;
        }
        else ChatStartNow = false;
    }
    void ChatOn()
    {
        // ChatStartNow mirrors the manager's typing flag, so this press is ignored while a
        // conversation is open, including the half second after it closes.
        if(Input.GetKeyDown(KeyCode.G) && ChatGo && !ChatStartNow)
        {
            Chatmanager.instance.BringString(sentences);
        }
    }
}

public class SubSentence : MonoBehaviour
{
    [TextArea(3, 10)]
    public string[] sentences;
    public bool ChatGo;
    public bool ChatStartNow;
    // Start is called before the first frame update
    void Start()
    {
        ChatGo = false;
        ChatStartNow = false;
    }

    // Update is called once per frame
    void Update()
    {
        ChatOn();
        ChatCheck();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = true;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ChatGo = false;
        }
    }
    void ChatCheck()
    {
        if (GameObject.Find("ChatBox").GetComponent<Chatmanager>().typing)
        {
            ChatStartNow = true;
        }
        else ChatStartNow = false;
    }
    void ChatOn()
    {
        if (Input.GetKeyDown(KeyCode.G) && ChatGo && !ChatStartNow)
        {
            Chatmanager.instance.BringString(sentences);
        }
    }
}
