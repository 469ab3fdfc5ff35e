/*
 * Types a list of dialogue lines into a text box one character at a time and keeps the player
 * still while the box is shown. A caller hands lines to BringString, which clears the text and
 * starts the first line. Each frame, Update lets G advance to the next line once the current line
 * is fully typed, or lets Escape close the box early. The typing flag stays true for half a second
 * after the box fades out, and other scripts read it to tell whether a conversation is running.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Chatmanager : MonoBehaviour
{
    public GameObject targetObj;

    public TextMeshProUGUI textComponent;
    public string[] sentences;

    public float textSpeed;

    private int index;

    public bool typing;
    public bool First;

    public CanvasGroup dialoguegroup;

    /// <summary>
    /// Awake sets this field, so callers reach the most recently awakened manager through it.
    /// </summary>
    public static Chatmanager instance;

    void Awake() { instance = this; }

    // Start is called before the first frame update
    void Start()
    {
        typing = false;
        First = false;
    }

    // Update is called once per frame
    void Update()
    {
        OnDialogue();
    }

    public void BringString(string[] Lines) 
    {
        sentences = Lines;
        textComponent.text = string.Empty;
        StartDialogue();
    }
    void StartDialogue()
    {
        
        // Control is taken away and the run animation is cleared, so the player stands idle during
        // the dialogue.
        targetObj.GetComponent<Player>().isControl = false;
        targetObj.GetComponent<Player>().anim.SetBool("run", false);
        dialoguegroup.alpha = 1;
        index = 0;
        First = true;
        StartCoroutine(TypeLine());
        typing = true;
    }
    void OnDialogue()
    {
        if (typing)
        {
            // G only counts once the shown text equals the full line. For example, with the line
            // "Hi" and only "H" typed so far, the press is ignored.
            if (Input.GetKeyDown(KeyCode.G) && textComponent.text == sentences[index])
            {
                First = false;
                NextLine();
            }
            // Escape closes a fully typed line, but not while the ending object's EndSceneNow flag
            // is set.
            if (Input.GetKeyDown(KeyCode.Escape) && textComponent.text == sentences[index] && typing && GameObject.Find("EndTextOn").GetComponent<EndingScript>().EndSceneNow == false)
            {
                targetObj.GetComponent<Player>().isControl = true;
                dialoguegroup.alpha = 0;
                StartCoroutine(waitTypingEnd());
            }
        }
    }
    IEnumerator TypeLine()
    {
        foreach (char c in sentences[index].ToCharArray())
        {
            textComponent.text += c;
            // Each character waits textSpeed seconds, so a 20-character line at 0.05 takes about
            // one second to type.
            yield return new WaitForSeconds(textSpeed);
        }
    }
    void NextLine()
    {
        // On the last line the index is not advanced; the box closes instead.
        if (index < sentences.Length - 1)
        {
            index++;
            textComponent.text = string.Empty;
            StartCoroutine(TypeLine());
        }
        else
        {
            targetObj.GetComponent<Player>().isControl = true;
            dialoguegroup.alpha = 0;
            StartCoroutine(waitTypingEnd());
        }
    }
    /// <summary>
    /// Keeping typing true for 0.5 s after the box closes means a Sentence trigger, which checks
    /// typing, does not start the same conversation again from the G press that just ended it.
    /// </summary>
    IEnumerator waitTypingEnd()
    {
        yield return new WaitForSeconds(0.5f);
        typing = false;
    }
}
