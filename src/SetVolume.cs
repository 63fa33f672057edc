/*
 * Drives the SFXvolume mixer parameter from a slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;

    public void SetLevel(float sliderValue)
    {
        // Converts a linear slider value to decibels: 1 gives 0 dB, 0.5 gives about -6 dB and 0.1
        // gives -20 dB. A value of 0 gives negative infinity.
        mixer.SetFloat("SFXvolume", Mathf.Log10(sliderValue) * 20);
    }
}
