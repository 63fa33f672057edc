/*
 * Drives the main scene's line-by-line dialogue. Start gathers the children of
 * /Canvas/Dialogue/Text, in hierarchy order, as the lines and types the first. Submit while a line
 * is typing skips to its end; after typing, Submit acts on the current line's tag: it loads the
 * next scene, refreshes the room via EnviroState, swaps backgrounds, or just advances. inProgress,
 * cleared by the typewriter's completion callback, gates input and the arrow, while dialogueActive
 * and i are public so other scripts can pause the dialogue or rewrite its lines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using KoganeUnityLib;
using UnityEngine.SceneManagement; 

public class Dialogue : MonoBehaviour
{
    /// <summary>
    /// Loaded by NextScene once a line tagged SceneChange is passed.
    /// </summary>
    public string nextSceneName = "";
    public GameObject text;
    /// <summary>
    /// True while a line types; cleared by the typewriter callback or a skip, and read by
    /// IntroEvents.
    /// </summary>
    [System.NonSerialized]
    public bool inProgress = false;
    /// <summary>
    /// False pauses all Submit handling; BreathingTech, JournalTech, MultipleChoice and IntroEvents
    /// clear it while they take over.
    /// </summary>
    [System.NonSerialized]
    public bool dialogueActive = true;
    public GameObject[] texts = new GameObject[2];
    public GameObject arrow;
    public GameObject fader;
    public GameObject currentBG;
    public GameObject newBG;
    /// <summary>
    /// Index of the current line; MultipleChoice also sets it, to -1 and then 0, when it swaps in a
    /// branch.
    /// </summary>
    [System.NonSerialized]
    public int i = 0;

    public TMP_Typewriter m_typewriter = null;
    public float m_speed;

    // Start is called before the first frame update
    void Start()
    {
        GameObject textObject = GameObject.Find("/Canvas/Dialogue/Text");
        int childNum = textObject.transform.childCount;
        // Replaces any inspector-assigned array, so the hierarchy alone defines the lines.
        texts = new GameObject[textObject.transform.childCount];
        for (int x = 0; x < childNum; x++)
        {
            texts[x] = textObject.transform.GetChild(x).gameObject;
        }
        m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
        texts[i].SetActive(true);
        inProgress = true;
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () => inProgress = false);
        StartCoroutine("arrowTrigger");
    }


    // Update is called once per frame
    void Update()
    {
        if (dialogueActive)
        {
            if (Input.GetButtonDown("Submit") && inProgress == false)
            {
                if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                {
                return; //This blocks if the cursor is hovering over a UI object
                }
                
                if (texts[i].tag == "SceneChange")
                {
                    Debug.Log("Changing scene...");
                    dialogueActive = false;
                    // dialogueActive is cleared first so no further Submit is handled during the
                    // fade.
                    StartCoroutine("NextScene");
                }
                else if (texts[i].tag == "EnviroChange")
                {
                    gameObject.GetComponent<EnviroState>().UpdateState();
                    nextSentence();
                    StartCoroutine("playText");
                }
                else if (texts[i].tag == "BackgroundChange")
                {
                    // StartCoroutine runs NewBackground up to its first wait at once, so it hides
                    // the current line before nextSentence moves i on.
                    StartCoroutine("NewBackground");
                    nextSentence();
                    StartCoroutine("playText");
                }
                else
                {
                    nextSentence();
                    StartCoroutine("playText");
                }
            }
            // This runs after the advance block, so it also fires on a frame where nextSentence
            // set inProgress; playText waits a frame, so the new line is typed after this skip.
            if (Input.GetButtonDown("Submit") && inProgress == true)
            {
                if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                {
                return; //This blocks if the cursor is hovering over a UI object
                }
                m_typewriter.Skip(true);
                inProgress = false;
            }
        }
    }

    /// <summary>
    /// Advances only while the dialogue box is shown and a later line exists; on the last line i
    /// stays and playText types it again.
    /// </summary>
    private void nextSentence()
    {
        if (text.activeSelf == true)
        {
            if (i < texts.Length - 1)
            {
                Debug.Log("We're on text number " + (i+1) + " out of " + texts.Length);
                inProgress = true;
                texts[i].SetActive(false);
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
            }
        }
    }

    /// <summary>
    /// Waits a frame, then shows and types texts[i], restarting arrowTrigger to hide the arrow
    /// until typing ends.
    /// </summary>
    IEnumerator playText()
    {
        yield return null;
        inProgress = true;
        StartCoroutine("arrowTrigger");
        texts[i].SetActive(true);
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () => inProgress = false);
    }

    IEnumerator arrowTrigger()
    {
        while (inProgress)
        {
            arrow.SetActive(false);
            yield return null;
        }
        arrow.SetActive(true);
    }

    /// <summary>
    /// Gives FadeHandler's fade two seconds before loading nextSceneName.
    /// </summary>
    IEnumerator NextScene()
    {
        gameObject.GetComponent<FadeHandler>().SceneFade();
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(nextSceneName);
    }

    /// <summary>
    /// After 1.5 s under the fader the backgrounds swap, then FadeOut plays and the fader hides 1.5
    /// s later.
    /// </summary>
    IEnumerator NewBackground()
    {
      fader.SetActive(true);
      texts[i].SetActive(false);
      yield return new WaitForSeconds(1.5f);
      currentBG.SetActive(false);
      newBG.SetActive(true);
      fader.GetComponent<Animator>().Play("FadeOut");
      yield return new WaitForSeconds(1.5f);
      fader.SetActive(false);
    }
    
}
