/*
 * Runs the focused-listening exercise. MusicTechnique pauses dialogue and shows the sound buttons,
 * and each press goes through MusicObjectClicked. The fifth press, or a call to EndMusicTechnique
 * when the player quits, picks a closing line and improves the room only on success. After one
 * second Delay shows that line, and Submit then hides it and gives control back to the Dialogue
 * component. GlobalVars.EventName holds "music" from the start until Delay clears it, which tells
 * other scripts that an exercise is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class MusicTech : MonoBehaviour
{
    public GameObject MusicButtons;
    public GameObject endText;
    public GameObject arrow;
    public GameObject text;

    /// <summary>
    /// Static, so every MusicTech instance shares it and it lasts across scene loads.
    /// EndMusicTechnique and MusicTechnique reset it to 0, so each run starts from zero even after
    /// a press in the second after an end.
    /// </summary>
    private static int counter = 0;
    private static int max = 5;
    public bool soundsOn = true;
    public bool success = false;

    GameObject exitButton;
    string[] successTexts = new string[]
    {
        "That's... better. Yeah, I think that actually helped.",
        "Just by listening a little more closely, I feel more connected to everything.",
        "The sound of my own heart is a comfort I didn't realize I needed.",
        "The world is so alive, so loud. In a good way.",
        "Listening actually IS different from hearing, I guess.",
    };

    string[] quitTexts = new string[]
    {
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "Where was I? Oh right...",
    };

    GameObject scriptHolder;
    EnviroState enviroScript;

    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

    public void Update()
    {
        // This only reacts while the closing line is visible, so Submit presses during the
        // exercise itself do nothing here.
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }
    public void MusicTechnique()
    {
        Debug.Log("Start music exercise");
        // Cleared at the start so that leaving early through the exit button reports a quit, not a
        // success left over from an earlier run. The sounds and buttons of an earlier run come back.
        success = false;
        counter = 0;
        soundsOn = true;
        MusicButtons.SetActive(true);
        foreach (Button button in MusicButtons.GetComponentsInChildren<Button>())
        {
            button.interactable = true;
        }
        scriptHolder.GetComponent<GlobalVars>().EventName = "music";
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        text.SetActive(false);
        arrow.SetActive(false);
    }

    public void ResumeDialogue()
    {
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        text.SetActive(true);
    }

    public void MusicObjectClicked() 
    {
        // With max at 5, the first four presses raise counter from 0 to 4. The fifth press finds 4
        // not below 4 and ends with success, so five presses are needed.
        if(counter < max-1)
        {
            counter++;
            Debug.Log("Counter:" + counter);
        }
        else
        {
            success = true;
            EndMusicTechnique();
        }
    }

    public void EndMusicTechnique()
    {
        counter = 0;
        if(success)
        {
            enviroScript.AdjustRoom(1);
            // Random.Range with int arguments excludes the upper bound, so the index is 0 to 4,
            // one of the five lines.
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
        }
        else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
        }
        exitButton.SetActive(false);
        enviroScript.UpdateState();
        // Started as a coroutine so the closing line appears one second later. EventName stays
        // "music" until then.
        StartCoroutine("Delay");
    }

    public IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        endText.SetActive(true);
        arrow.SetActive(true);
        soundsOn = false;
        MusicButtons.SetActive(false);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
    }
}
