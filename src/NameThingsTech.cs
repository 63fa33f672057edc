/*
 * Runs the naming exercise, in which the player types the names of objects in the room.
 * NameTechnique shows the input area, caches five text slots and pauses dialogue. Update sends
 * each Return press to submitWord, which lowercases and singularizes the word and, if it is in
 * thingsList, shows it in the next slot. The fifth accepted word, or a quit through
 * EndNameTechnique, picks a closing line, improves the room only on success, and after one second
 * hides the slots and shows the line. Submit then resumes dialogue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class NameThingsTech : MonoBehaviour
{
    GameObject exitButton;
    /// <summary>
    /// Static and shared by all instances. It is also the index of the next free slot in
    /// shownTexts.
    /// </summary>
    private static int counter = 0;
    private static int max = 5;
    public bool success = false;
    public TMP_InputField inputField;
    /// <summary>
    /// Entries must be lowercase and in the form singular produces to match. Each one is removed
    /// once matched, so naming the same thing twice counts once.
    /// </summary>
    public List<string> thingsList = new List<string>();
    GameObject textparent;
    GameObject activator;
    public GameObject[] shownTexts = new GameObject[5];
    public GameObject arrow;
    public GameObject text;
    public GameObject endText;
    string playerWord = "";

    string[] successTexts = new string[]
    {
        "That's... better. Yeah, I think that actually helped.",
        "The floor under my feet, the slight staleness in the air... somehow help.",
        "Just simply noticing the world around me made it feel more real.",
        "Nothing like fighting derealization with a little I spy.",
        "That actually made a difference. Maybe temporary- but it's something.",
    };

    string[] quitTexts = new string[]
    {
        "Eh, maybe another time.",
        "I give up, I can't do this right now.",
        "At least I tried, I guess.",
        "I'll try again later.",
        "It probably wouldn't have helped anyway.",
    };
    GameObject scriptHolder;
    EnviroState enviroScript;

    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");

        enviroScript = GameObject.Find("ScriptHolder").GetComponent<EnviroState>();
        activator = GameObject.Find("/Canvas/NameThingsExercise/Activator");
        textparent = GameObject.Find("/Canvas/NameThingsExercise/Activator/VisibleTexts");
        exitButton = GameObject.Find("/Canvas/Note/ExerciseExit");
    }

    public void Update()
    {
        // Return submits only while EventName is "namethings" and the exit button is shown, that is,
        // from NameTechnique until the exercise ends.
        if (scriptHolder.GetComponent<GlobalVars>().EventName == "namethings" && exitButton.activeSelf && Input.GetKeyDown(KeyCode.Return))
        {
            submitWord();
        }

        if (endText.activeSelf && Input.GetButtonDown("Submit"))
        {
            endText.SetActive(false);
            ResumeDialogue();
        }
    }

    public void NameTechnique()
    {
        activator.SetActive(true);
        // Takes the first five children of VisibleTexts as the display slots, so that object needs
        // at least five children.
        for (int i = 0; i < max; i++)
        {
            shownTexts[i] = textparent.transform.GetChild(i).gameObject;
        }
        Debug.Log("Start name things exercise");
        success = false;
        scriptHolder.GetComponent<GlobalVars>().EventName = "namethings";
        scriptHolder.GetComponent<Dialogue>().dialogueActive = false;
        text.SetActive(false);
        arrow.SetActive(false);
    }

    /// <summary>
    /// Turns a plural into the form used in thingsList. For example "lamps" becomes "lamp",
    /// "shelves" becomes "shelf" and "cubbies" becomes "cubby". Words not ending in "s", including
    /// the empty string, come back unchanged.
    /// </summary>
    public string singular(string word)
    {
        if(word.EndsWith("s"))
        {
            if(word == "clothes")
            {
                return "clothing";
            }
            else if (word == "shelves")
            {
                return "shelf";
            }
            else if(word == "bookshelves")
            {
                return "bookshelf";
            }
            else if (word == "cubbies")
            {
                return "cubby";
            }
            else if (word == "shoes")
            {
                // "shoes" and "pants" are kept plural, so thingsList has to hold them in that
                // form.
                return "shoes";
            }
            else if(word == "pants")
            {
                return "pants";
            }
            else
            {
                // This default drops only the final letter, so "books" gives "book".
                return word.Remove(word.Length - 1);
            }
        }
        else
        {
            return word;
        }
    }

    public void submitWord()
    {
        playerWord = inputField.text.ToLower();
        playerWord = singular(playerWord);
        Debug.Log("The word is " + playerWord);
        if(thingsList.Contains(playerWord))
        {
            // The slot is filled before counter moves: the first match goes to slot 0 and the
            // fifth to slot 4.
            shownTexts[counter].SetActive(true);
            shownTexts[counter].GetComponent<TextMeshProUGUI>().text = playerWord;
            thingsList.Remove(playerWord);
            // The fifth match arrives with counter at 4 and ends the exercise instead of
            // incrementing.
            if (counter < max - 1)
            {
                counter++;
            }
            else
            {
                success = true;
                EndNameTechnique();
            }     
        }
        // Cleared whether or not the word matched, so a rejected word just disappears.
        inputField.text = "";
    }

    public void EndNameTechnique()
    {
        // Reset before the outcome branch so a quit also starts the next run at slot 0.
        counter = 0;
        if (success)
        {
            endText.GetComponent<TextMeshProUGUI>().text = successTexts[UnityEngine.Random.Range(0, 5)];
            enviroScript.AdjustRoom(1);
        }
        else
        {
            endText.GetComponent<TextMeshProUGUI>().text = quitTexts[UnityEngine.Random.Range(0, 5)];
        }
        enviroScript.UpdateState();
        exitButton.SetActive(false);
        StartCoroutine("Delay");
    }

    public IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        // Runs one second after the end, so the fifth word stays visible briefly before the slots
        // close.
        activator.SetActive(false);
        for (int n = 0;  n < max; n++)
        {
            shownTexts[n].SetActive(false);
        }
        endText.SetActive(true);
        arrow.SetActive(true);
        scriptHolder.GetComponent<GlobalVars>().EventName = "";
    }

    public void ResumeDialogue()
    {
        scriptHolder.GetComponent<Dialogue>().dialogueActive = true;
        text.SetActive(true);
    }
}
