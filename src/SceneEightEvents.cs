/*
 * Starts the walk exercise once, on a Submit press once dialogue is not in progress and dialScript.i
 * equals 6, ignoring presses made while the pointer is over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneEightEvents : MonoBehaviour
{
    public bool toggle = true;
    GameObject text;
    Dialogue dialScript;
    WalkTech walkScript;

    void Start()
    {
        toggle = true;
        dialScript = gameObject.GetComponent<Dialogue>();
        walkScript = GameObject.Find("/Canvas/Note").GetComponent<WalkTech>();
        text = GameObject.Find("/Canvas/Dialogue/Text");
    }

    void Update()
    {
        if (!dialScript.inProgress && toggle == true)
        {
            if (dialScript.i == 6 && Input.GetButtonDown("Submit"))
            {
                // This return also leaves toggle true, so a later press can still start the walk.
                if (EventSystem.current.IsPointerOverGameObject())
                    return;

                walkScript.WalkTechnique();
                toggle = false;
            }
        }
    }
}
