/*
 * Keeps the room's mood as roomState from 0 to 3, each value selecting one of four room objects.
 * AdjustRoom only changes the number. UpdateState makes it visible: it activates the chosen room,
 * fades out any other active rooms one second apart, and fades the border in below state 2 or out
 * at 2 and above.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnviroState : MonoBehaviour
{
    public int roomState = 2;
    public GameObject[] Rooms = new GameObject[4];
    public Animator[] anim = new Animator[4];
    public GameObject border;

    public void Start()
    {
        // Rooms must hold four objects, indexed by state, each with an Animator.
        anim = new Animator[4];
        for (int i = 0; i < 4; i++)
        {
            anim[i] = Rooms[i].GetComponent<Animator>();
        }
    }

    public void AdjustRoom(int modifierNum)
    {
        Debug.Log("Adjusting Room");
        // Out-of-range results are rejected, not clamped: at 3, +1 leaves 3; at 1, -2 leaves 1.
        if (modifierNum + roomState <= 3 && modifierNum + roomState >= 0)
        {
            roomState = roomState + modifierNum;
        }
        
    }
    public void UpdateState()
    {
        StartCoroutine("FadeOutRoom");
        Rooms[roomState].SetActive(true);
        // Each border animation starts only if the border's base layer is in the named state; from
        // any other state the border is left alone.
        if (roomState >= 2)
        {
            if (border.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("border"))
            {
                border.GetComponent<Animator>().Play("borderfadeout");
            }
        }
        else if (roomState < 2)
        {
            if (border.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("borderempty"))
            {
                border.GetComponent<Animator>().Play("borderfadein");
            }
        }
        // Logs a 1-based state, e.g. roomState 2 prints 3/4.
        Debug.Log("Changed state to " + (roomState + 1) + "/4 Enviro");
        
    }
    /// <summary>
    /// Fades the other active rooms one at a time, each disabled a second after LinesFadeOut
    /// starts; roomState is reread on each pass.
    /// </summary>
    public IEnumerator FadeOutRoom()
    {
        Rooms[roomState].SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            if (Rooms[i].activeSelf && i != roomState)
            {
                anim[i].Play("LinesFadeOut");
                yield return new WaitForSeconds(1);
                Rooms[i].SetActive(false);
            }
        }
    }
}
