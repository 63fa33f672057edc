/*
 * Runs the scripted events of a scene that starts with roomState 3. It worsens the room on Submit
 * at dialScript.i 2 and 3 and opens the multiple choices at 5, each only once, and only while
 * dialogue is not in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneSixEvents : MonoBehaviour
{
    /// <summary>
    /// Each toggle makes its event fire once. Index 5 uses toggle, index 3 uses toggle2 and index 2
    /// uses toggle3.
    /// </summary>
    bool toggle = true;
    bool toggle2 = true;
    bool toggle3 = true;
    GameObject text;
    Dialogue dialScript;
    MultipleChoice choiceScript;
    EnviroState enviroScript;

    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        enviroScript = gameObject.GetComponent<EnviroState>();

        text = GameObject.Find("/Canvas/Dialogue/Text");

        // Sets the state value only. UpdateState is not called here.
        enviroScript.roomState = 3;
    }

    void Update()
    {
        if (!dialScript.inProgress && toggle3 == true)
        {
            if (dialScript.i == 2 && Input.GetButtonDown("Submit"))
            {
                // Returning also skips the checks after this one for the frame, and the toggle
                // stays true, so a later press can still fire.
                if (EventSystem.current.IsPointerOverGameObject())
                    return;

                StartCoroutine("WorsenState");
                toggle3 = false;
            }
        }
        if(!dialScript.inProgress && toggle2 == true)
        {
            if (dialScript.i == 3 && Input.GetButtonDown("Submit"))
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;

                StartCoroutine("WorsenState");
                toggle2 = false;
            }
        }
        if (!dialScript.inProgress && toggle == true)
        {
            if (dialScript.i == 5 && Input.GetButtonDown("Submit"))
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;

                // Dialogue is paused before the choices appear, so Submit advances neither while
                // the player chooses.
                dialScript.dialogueActive = false;
                choiceScript.ActivateChoices();
                
                toggle = false;
            }
        }
    }

    /// <summary>
    /// Lowers the room one step at once but redraws it one second later, through UpdateState.
    /// </summary>
    public IEnumerator WorsenState()
    {
        Debug.Log("worsen that bad boy");
        enviroScript.AdjustRoom(-1);
        yield return new WaitForSeconds(1);
        enviroScript.UpdateState();
    }

}
