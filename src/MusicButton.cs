/*
 * Plays one sound when its button is pressed, reports the click to MusicTech on the note and
 * disables the button; Update stops the sound once soundsOn turns false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour
{
    public AudioSource sound;
    public bool toggle;
    private GameObject note;
    
    public void Start()
    {
      note = GameObject.Find("/Canvas/Note");
    }

    public void PlaySound()
    {
        sound.Play();
        toggle = true;
        note.GetComponent<MusicTech>().MusicObjectClicked();
        gameObject.GetComponent<Button>().interactable = false;
    }

    public void Update()
    {
        if (note.GetComponent<MusicTech>().soundsOn == false)
        {
            if (toggle == true)
            {
            Debug.Log("Stop Sounds");
            sound.Stop();
            toggle = false;
            }
        }
    }

}
