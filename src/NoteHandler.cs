/*
 * Controls the note of coping exercises. It opens and closes the note image, starts the chosen
 * exercise by name and ends the same one when the exit button is pressed. Each frame it keeps the
 * note button's interactable state in step with noteActive and turns the note off while
 * GlobalVars.EventName shows an exercise is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoteHandler : MonoBehaviour
{
    public GameObject NoteImage;
    public GameObject NoteButton;
    public GameObject exitButton;
    /// <summary>
    /// Scene scripts set this to lock or unlock the note. The button follows it one pass of Update
    /// later.
    /// </summary>
    public bool noteActive = true;
    GameObject scriptHolder;
    string currentEvent;

    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
    }

    public void Update()
    {
        // Copies noteActive onto the button, touching it only when the two disagree.
        if(noteActive == false && NoteButton.GetComponent<Button>().interactable == true)
        {
            NoteButton.GetComponent<Button>().interactable = false;
        }
        else if(noteActive == true && NoteButton.GetComponent<Button>().interactable == false)
        {
            NoteButton.GetComponent<Button>().interactable = true;

        }

        // A non-empty EventName turns the note off. Once the button is disabled, an empty
        // EventName turns it back on. A script that wants the note to stay off with no event
        // running therefore has to keep setting noteActive to false.
        if (scriptHolder.GetComponent<GlobalVars>().EventName != "" && NoteButton.GetComponent<Button>().interactable == true)
        {
            noteActive = false;
        }
        else if (scriptHolder.GetComponent<GlobalVars>().EventName == "" && NoteButton.GetComponent<Button>().interactable == false)
        {
            noteActive = true;
        }
    }

    public void OpenNote()
    {
        NoteImage.SetActive(true);
    }

    public void CloseNote()
    {
        NoteImage.SetActive(false);
    }

    public void StartTechnique(string eventname)
    {
        exitButton.SetActive(true);
        CloseNote();
        // Remembered so EndTechnique can call the matching End method. A name not in the switch
        // still shows the exit button and closes the note.
        currentEvent = eventname;
        switch (eventname)
        {
            case "breathing":
                Debug.Log("Starting Breathing tech...");
                this.gameObject.GetComponent<BreathingTech>().Breathing();
                break;
            case "music":
                Debug.Log("Starting Music tech...");
                this.gameObject.GetComponent<MusicTech>().MusicTechnique();
                break;
            case "namethings":
                Debug.Log("Starting Name Things tech...");
                this.gameObject.GetComponent<NameThingsTech>().NameTechnique();
                break;
            case "journal":
                Debug.Log("Starting Journal tech...");
                this.gameObject.GetComponent<JournalTech>().JournalTechnique();
                break;
        }
    }

    /// <summary>
    /// Called from the exit button. Each End method sees success still false from its start method,
    /// so ending here shows a quit line.
    /// </summary>
    public void EndTechnique()
    {
        exitButton.SetActive(false);
        switch (currentEvent)
        {
            case "breathing":
                Debug.Log("Stopping Breathing tech...");
                this.gameObject.GetComponent<BreathingTech>().EndBreathing();
                break;
            case "music":
                Debug.Log("Stopping Music tech...");
                this.gameObject.GetComponent<MusicTech>().EndMusicTechnique();
                break;
            case "namethings":
                Debug.Log("Stopping Name Things tech...");
                this.gameObject.GetComponent<NameThingsTech>().EndNameTechnique();
                break;
            case "journal":
                Debug.Log("Stopping Journal tech...");
                this.gameObject.GetComponent<JournalTech>().EndJournalTechnique();
                break;
        }
    }
}
