using UnityEngine;
using UnityEngine.EventSystems;

public class IntroEvents : MonoBehaviour
{
    /// <summary>
    /// Cleared after the pause so it happens once.
    /// </summary>
    private bool toggle = true;
    public GameObject text;
    private Dialogue dialScript;
    private MultipleChoice choiceScript;
    public GameObject noteBut;

    public void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        choiceScript = gameObject.GetComponent<MultipleChoice>();
        gameObject.GetComponent<EnviroState>().roomState = 1;
        gameObject.GetComponent<EnviroState>().UpdateState();
    }
    public void Update()
    {
        if (!dialScript.inProgress && toggle == true)
        {
            if (dialScript.i == 11)
            {
                if (Input.GetButtonDown("Submit"))
                {
                    if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                        {
                        return; //This blocks if the cursor is hovering over a UI object
                        }
                    noteBut.SetActive(true);
                    dialScript.dialogueActive = false;
                    toggle = false;
                }            
            }
        }
    }
}
