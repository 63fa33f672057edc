/*
 * Sets up a scene with the room at state 2 and opens the multiple choices on a Submit press when
 * dialScript.i equals 6 and dialogue is not in progress, unless the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneTwoEvents : MonoBehaviour
{
    public GameObject text;
    public Dialogue dialScript;
    MultipleChoice choiceScript;

    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();


        gameObject.GetComponent<EnviroState>().roomState = 2;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }

    void Update()
    {
        if (!dialScript.inProgress)
        {
            if (dialScript.i == 6 && Input.GetButtonDown("Submit"))
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;

                // Dialogue is paused before the choices are shown, so Submit does not advance it
                // while a choice is pending.
                dialScript.dialogueActive = false;
                choiceScript.ActivateChoices();
            }
        }
    }
}
