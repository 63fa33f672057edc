/*
 * Runs the journal exercise, in which the player sets three dropdowns on a new page.
 * JournalTechnique opens the journal there, sets EventName to "journal" and pauses Dialogue.
 * Update enables the confirm button only while every dropdown is past its first option.
 * EndJournalTechnique reports the outcome; after a success it locks the exercise and raises the
 * room state. A one-second Delay then shows the end text and clears EventName, and Submit on that
 * text resumes Dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class JournalTech : MonoBehaviour
{
    public GameObject endText;
    private GameObject journal;
    public GameObject newPage;
    private GameObject confirmButton;
    private GameObject dropdowns;
    public Button journalEventButton;

    public GameObject journalExit;
    public GameObject arrow;
    public GameObject text;
    public GameObject exitButton;

    /// <summary>
    /// Filled in Start from the dropdowns container; Update reads entries 0 to 2, so it needs at
    /// least three children.
    /// </summary>
    private GameObject[] ddArray = new GameObject[3];
    private string[] successTexts = new string[]
    {
        "That's... better. Yeah, I think that actually helped.",
        "Just putting my thoughts on paper, I feel more connected to everything.",
        "Remembering the day, making it physical, that helped.",
        "I should try writing in my journal more, I think that worked.",
        "That was more helpful than I expected.",
    };
    private string[] quitTexts = new string[]
    {
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "Blame it on writer's block.",
    };
    /// <summary>
    /// Follows the dropdowns in Update and is forced true by SubmitResponses; ending while all
    /// three are set takes the success branch.
    /// </summary>
    private bool success = false;

    private GameObject scriptHolder;
    private EnviroState enviroScript;
    private JournalHandler journalScript;

    // Start is called before the first frame update
    public void Start()
    {
        journal = GameObject.Find("/Canvas/Journal");
        scriptHolder = GameObject.Find("ScriptHolder");
        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        journalScript = journal.GetComponent<JournalHandler>();
        // newPage's child 0 is the confirm button and child 1 holds the dropdowns.
        confirmButton = newPage.transform.GetChild(0).gameObject;
        dropdowns = newPage.transform.GetChild(1).gameObject;
        // Replaces any inspector value with the shared exercise exit under the note.
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");

        int childNum = dropdowns.transform.childCount;
        ddArray = new GameObject[dropdowns.transform.childCount];
        for (int x = 0; x < childNum; x++)
        {
            ddArray[x] = dropdowns.transform.GetChild(x).gameObject;
        }
    }

    public void Update()
    {
        // Value 0 is the first option; the button flips only on change, and success follows it.
        if (ddArray[0].GetComponent<TMP_Dropdown>().value > 0 && ddArray[1].GetComponent<TMP_Dropdown>().value > 0 && ddArray[2].GetComponent<TMP_Dropdown>().value > 0)
        {
            if (!confirmButton.GetComponent<Button>().interactable)
            {
                success = true;
                confirmButton.GetComponent<Button>().interactable = true;
            }
        }
        if (ddArray[0].GetComponent<TMP_Dropdown>().value == 0 || ddArray[1].GetComponent<TMP_Dropdown>().value == 0 || ddArray[2].GetComponent<TMP_Dropdown>().value == 0)
        {
            if (confirmButton.GetComponent<Button>().interactable)
            {
                success = false;
                confirmButton.GetComponent<Button>().interactable = false;
            }
        }
        // Closes the end text shown by Delay and hands input back to Dialogue.
        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }
    public void JournalTechnique()
    {
        Debug.Log("Start journal exercise");
        journalScript.OpenJournal();
        newPage.SetActive(true);
        success = false;
        // The journal's own exit stays hidden until EndJournalTechnique restores it.
        journalExit.SetActive(false);
        scriptHolder.GetComponent<GlobalVars>().EventName = "journal";
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        text.SetActive(false);
        arrow.SetActive(false);
    }

    public void ResumeDialogue()
    {
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        text.SetActive(true);
    }

    public void SubmitResponses()
    {
        success = true;
        EndJournalTechnique();
    }

    public void EndJournalTechnique()
    {
        if (success == true)
        {
            // Locks the event button, dropdowns and confirm button so a finished exercise can't be
            // repeated.
            nonrepeatable();
            enviroScript.AdjustRoom(1);
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[Random.Range(0, 5)];
        }
        else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[Random.Range(0, 5)];
            // A quit hides the page without locking it, so JournalTechnique can show it again.
            newPage.SetActive(false);
        }
        exitButton.SetActive(false);
        journalExit.SetActive(true);
        enviroScript.UpdateState();
        // Child 0 is JournalHandler's JournalImage, so this closes the journal.
        journal.transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine("Delay");
    }

    public void nonrepeatable()
    {
        journalEventButton.interactable = false;
        for (int i = 0; i < ddArray.Length; i++) 
        {
            ddArray[i].GetComponent<TMP_Dropdown>().interactable = false;
        }
        confirmButton.SetActive(false);
    }

    /// <summary>
    /// EventName is cleared only here, a second after the end, so the journal button stays disabled
    /// until then.
    /// </summary>
    public IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        endText.SetActive(true);
        arrow.SetActive(true);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
    }
}
