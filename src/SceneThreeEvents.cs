/*
 * Starts the scene with the room at state 0 and keeps the note locked while dialScript.i is below
 * 4. It unlocks the note on a Space press at 4 once dialogue is not in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneThreeEvents : MonoBehaviour
{
    GameObject note;
    Dialogue dialScript;

    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        note = GameObject.Find("/Canvas/Note");
        note.GetComponent<NoteHandler>().noteActive = false;

        gameObject.GetComponent<EnviroState>().roomState = 0;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }

    void Update()
    {
        // Set again every frame because NoteHandler turns noteActive back on when no event is
        // running.
        if(dialScript.i < 4)
        {
            note.GetComponent<NoteHandler>().noteActive = false;
        }

        if(!dialScript.inProgress)
        {
            if (dialScript.i == 4 && Input.GetKeyDown(KeyCode.Space))
            {
                note.GetComponent<NoteHandler>().noteActive = true;
            }
        }
    }

}
