/*
 * Starts the scene with the room reset to state 0 and redrawn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneSevenEvents : MonoBehaviour
{
    EnviroState enviroScript;

    void Start()
    {
        enviroScript = gameObject.GetComponent<EnviroState>();
        enviroScript.roomState = 0;
        enviroScript.UpdateState();
    }
}
