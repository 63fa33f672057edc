/*
 * Plays the AudioSource on this object, looked up anew on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSounds : MonoBehaviour
{
    AudioSource audioSource;

    public void PlayButtonClick()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
    }
}
