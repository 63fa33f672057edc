/*
 * Sets up a scene with the room at state 2 and the journal hidden and locked. It shows and unlocks
 * the journal on a Submit press when dialScript.i equals 41, unless the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneFourEvents : MonoBehaviour
{
    public GameObject journalBut;
    public GameObject journal;

    Dialogue dialScript;
    MultipleChoice choiceScript;

    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();

        gameObject.GetComponent<EnviroState>().roomState = 2;
        gameObject.GetComponent<EnviroState>().UpdateState();

        journal.GetComponent<JournalHandler>().journalActive = false;
        journalBut.SetActive(false);
    }

    void Update()
    {
        // This check does not look at inProgress and is not one-shot, so each such press repeats
        // the unlock.
        if (dialScript.i == 41 && Input.GetButtonDown("Submit"))
        {
            if (EventSystem.current.IsPointerOverGameObject())
                return;

            journalBut.SetActive(true);
            journal.GetComponent<JournalHandler>().journalActive = true;
        }
    }
}
