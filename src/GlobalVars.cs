/*
 * Holds EventName, the shared flag naming the running exercise; empty means none.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
    public string EventName = "";
    private static string SceneName = "";
}
