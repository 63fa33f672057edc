/*
 * Runs the walk exercise, in which the player takes photos. WalkTechnique shows the photo buttons
 * and pauses dialogue. Each PhotoButton press adds to counter through WalkObjectClicked, and
 * PhotoButton calls EndWalkTechnique with success once counter reaches 5. Ending picks a closing
 * line, and one second later Delay shows it, hides the buttons and clears EventName. Submit then
 * resumes dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class WalkTech : MonoBehaviour
{
    /// <summary>
    /// Public so PhotoButton can read it. NonSerialized keeps the Inspector from storing a value
    /// for it.
    /// </summary>
    [NonSerialized]
    public int counter = 0;
    private static int max = 5;
    public bool success = false;
    public GameObject PhotoButtons;
    public GameObject endText;
    public GameObject arrow;
    public GameObject text;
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
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }

    public void WalkTechnique()
    {
        Debug.Log("Start walk exercise");
        success = false;
        counter = 0;
        // Setting EventName to "walk" here also makes NoteHandler lock the note until Delay clears
        // it.
        PhotoButtons.SetActive(true);
        foreach (Button button in PhotoButtons.GetComponentsInChildren<Button>())
        {
            button.interactable = true;
        }
        scriptHolder.GetComponent<GlobalVars>().EventName = "walk";
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        text.SetActive(false);
        arrow.SetActive(false);
    }

    public void ResumeDialogue()
    {
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        text.SetActive(true);
    }

    public void WalkObjectClicked()
    {
        // Stops at max, so counter never goes above 5, the value PhotoButton checks for success.
        if (counter < max)
        {
            counter++;
            Debug.Log("Counter:" + counter);
        }
    }

    /// <summary>
    /// Without success set, for example when called through the exit button, this shows a quit
    /// line.
    /// </summary>
    public void EndWalkTechnique()
    {
        if (success)
        {
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
        }
        else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
        }
        exitButton.SetActive(false);
        StartCoroutine("Delay");
    }

    public System.Collections.IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        endText.SetActive(true);
        arrow.SetActive(true);
        // The buttons are hidden only after the one-second wait, together with showing the closing
        // line.
        PhotoButtons.SetActive(false);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
    }
}
