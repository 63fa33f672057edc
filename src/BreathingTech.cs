/*
 * Runs a timed breathing exercise. Breathing starts it by setting the shared EventName to
 * "breathing", pausing Dialogue and launching BreathingGuide, which cycles four guide texts for
 * four seconds each: two breathe-in steps, then two breathe-out steps. FixedUpdate grows the
 * player ring while Submit is held and shrinks it otherwise. Once per whole second it awards a
 * point when the input matches the step. At 40 points EndBreathing shows a random success line,
 * raises the room state and resets; a Submit on that end text then hands control back to Dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using KoganeUnityLib;

public class BreathingTech : MonoBehaviour
{
    /// <summary>
    /// Set true only by FixedUpdate on reaching 40 points and reset by Breathing, so EndBreathing
    /// called at any other time takes the quit branch.
    /// </summary>
    private bool success = false;
    /// <summary>
    /// BreathingGuide indexes this with i from 0 to 3, so the assigned array needs at least four
    /// entries.
    /// </summary>
    public GameObject[] GuideText = new GameObject[2];
    public GameObject guideRing;
    public Image playerRing;
    /// <summary>
    /// Scale change per FixedUpdate on all three axes; at Unity's default 0.02 s fixed step that is
    /// 2.5 units per second.
    /// </summary>
    private float growSpeed = 0.05f;

    private GameObject scriptHolder;
    private GameObject exitButton;
    public GameObject endText;
    public GameObject arrow;
    public GameObject text;

    /// <summary>
    /// Current guide step, 0 to 3; static, so every BreathingTech instance shares it, and Breathing
    /// resets it to 0.
    /// </summary>
    private static int i = 0;
    private int score = 0;
    /// <summary>
    /// Next whole second of Time.time at which scoring may run, so scoring happens at most once per
    /// second.
    /// </summary>
    private int nextUpdate = 1;
    /// <summary>
    /// True during guide steps 0 and 1, false during 2 and 3; written by BreathingGuide and read by
    /// the scoring check.
    /// </summary>
    private bool breatheIn = false;

    private string[] successTexts = new string[]
    {
        "That's... better. Yeah, I think that actually helped.",
        "I feel calmer. Deep breaths, Wren.",
        "You're okay, just breathe. Feel the air in your lungs, Wren.",
        "aaaaaand out... there we go. I'm starting to feel just a bit more real.",
        "Who knew something I do every second of every day could make such a difference..?",
    };
    private string[] quitTexts = new string[]
    {
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "I just need a break from breathing right now.",
    };

    public TMP_Typewriter m_typewriter = null;
    public float m_speed;
    
    // Start is called before the first frame update
    void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
        // With 16-second cycles, reaching 40 points takes at least 40 matching seconds;
        // EndBreathing clears EventName and score, so this fires once per session.
        if (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing" && score >= 40)
        {
            success = true;
            EndBreathing();
        }
        if (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing")
        {
            if (Input.GetButton("Submit"))
            {
                // The limit is checked before adding, so the scale can end just above 8, e.g. 7.98
                // + 0.05 = 8.03.
                if (playerRing.transform.localScale.x <= 8)
                {
                    playerRing.transform.localScale += new Vector3(growSpeed, growSpeed, growSpeed);
                }
            }
            else
            {
                // Same logic going down: 1.02 − 0.05 = 0.97, after which shrinking stops.
                if (playerRing.transform.localScale.x >= 1)
                {
                    playerRing.transform.localScale -= new Vector3(growSpeed, growSpeed, growSpeed);
                }
            }
            
            // At Time.time 12.3 nextUpdate becomes 13, so the next check passes at 13.0.
            if (Time.time >= nextUpdate)
            {
                nextUpdate = Mathf.FloorToInt(Time.time) + 1;
                if (Input.GetButton("Submit") && breatheIn == true)
                {
                    score += 1;
                    Debug.Log("Score: " + score);
                }
                // A release during a breathe-out step scores, unless the pointer is over UI; then
                // the method returns and that second is lost, since nextUpdate has already moved
                // on.
                if (!Input.GetButton("Submit") && breatheIn == false)
                {
                    if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                    {
                    return; //This blocks if the cursor is hovering over a UI object
                    }
                    score += 1;
                    Debug.Log("Score: " + score);
                }
            }
        }
    }

    /// <summary>
    /// Resets the step and result, raises the flag read by FixedUpdate, BreathingGuide and
    /// JournalHandler, and clears dialogueActive so Dialogue ignores Submit during the exercise.
    /// </summary>
    public void Breathing()
    {
        i = 0;
        success = false;
        scriptHolder.GetComponent<GlobalVars>().EventName = "breathing";
        guideRing.SetActive(true);
        playerRing.GetComponent<Image>().enabled = true;
        text.SetActive(false);
        scriptHolder.GetComponent<Dialogue>(). dialogueActive = false;
        arrow.SetActive(false);
        StartCoroutine("BreathingGuide");
    }

    /// <summary>
    /// Clearing EventName stops both FixedUpdate's handling and the BreathingGuide loop; zeroing
    /// score lets a later session start fresh.
    /// </summary>
    public void EndBreathing()
    {
        if (success == true)
        {
            // UnityEngine.Random is named in full because System also defines Random; the int
            // overload excludes 5, so all five texts can be picked.
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
            // Only changes roomState; the rooms change on the UpdateState call at the end.
            scriptHolder.GetComponent<EnviroState>().AdjustRoom(1);
        }
        else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
        }
        endText.SetActive(true);
        arrow.SetActive(true);
        exitButton.SetActive(false);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
        // i is 0 to 3 here, because BreathingGuide wraps 4 back to 0 without yielding.
        GuideText[i].SetActive(false);
        score = 0;
        guideRing.GetComponent<Animator>().Play("RingGuideFadeOut");
        guideRing.SetActive(false);
        playerRing.GetComponent<Animator>().Play("RingFadeOut");
        playerRing.GetComponent<Image>().enabled = false;
        scriptHolder.GetComponent<EnviroState>().UpdateState();
    }

    public void ResumeDialogue()
    {
        text.SetActive(true);
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        playerRing.GetComponent<Image>().enabled = false;
    }

    /// <summary>
    /// Each pass shows GuideText[i], types it, waits four seconds, hides it and moves on; the loop
    /// ends once EventName changes.
    /// </summary>
    public IEnumerator BreathingGuide()
    {
        while (scriptHolder.GetComponent<GlobalVars>().EventName == "breathing")
        {
            if (i < 4)
            {
                if (i < 2)
                {
                    breatheIn = true;
                }
                else if (i >= 2)
                {
                    breatheIn = false;
                }
                GuideText[i].SetActive(true);
                m_typewriter = GuideText[i].GetComponent<TMP_Typewriter>();
                StartCoroutine("playText");
                yield return new WaitForSeconds(4);
                GuideText[i].SetActive(false);
                i++;
            }
            else
            {
                i = 0;
            }
        }
    }

    /// <summary>
    /// Waits one frame after the guide text is activated before typing; the completion log reads i
    /// when typing finishes.
    /// </summary>
    IEnumerator playText()
    {
        yield return null;
        m_typewriter.Play(GuideText[i].GetComponent<TextMeshProUGUI>().text, m_speed, () => Debug.Log("guide text " + i + " is done"));
    }
}
