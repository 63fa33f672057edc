/*
 * Sets up a scene with the room at state 3 and the note locked. It worsens the room by one step on
 * Submit presses at dialScript.i values 1, 3, 5 and 7 while dialogue is not in progress.
 */
using UnityEngine;

public class SceneFiveEvents : MonoBehaviour
{
    GameObject note;
    Dialogue dialScript;
    EnviroState enviroScript;

    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();

        enviroScript = gameObject.GetComponent<EnviroState>();
        
        note = GameObject.Find("/Canvas/Note");
        note.GetComponent<NoteHandler>().noteActive = false;

        enviroScript.roomState = 3;
        enviroScript.UpdateState();
    }

    void Update()
    {
        // These checks are not one-shot, so every Submit press made at one of those values worsens
        // the room again.
        if(!dialScript.inProgress)
        {
            if(dialScript.i == 1 && Input.GetButtonDown("Submit"))
            {
                enviroScript.AdjustRoom(-1);
            }
            if ((dialScript.i == 3 && Input.GetButtonDown("Submit")))
            {
                enviroScript.AdjustRoom(-1);
            }
            if ((dialScript.i == 5 && Input.GetButtonDown("Submit")))
            {
                enviroScript.AdjustRoom(-1);
            }
            if ((dialScript.i == 7 && Input.GetButtonDown("Submit")))
            {
                enviroScript.AdjustRoom(-1);
            }
        }
    }
}
