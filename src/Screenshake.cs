/*
 * A component whose Start and Update are empty, so it has no effect.
 */
using UnityEngine;

public class Screenshake : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {

    }
}
