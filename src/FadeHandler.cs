/*
 * Fades each scene in from black on start and lets Dialogue start a fade before a scene change.
 * Start plays FadeOut on the object named Fader and hides it after two seconds; SceneFade shows it
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FadeHandler : MonoBehaviour
{
    private GameObject fader;
    private Animator anim;
    

    // Start is called before the first frame update
    void Start()
    {
      fader = GameObject.Find("Fader");
      anim = fader.GetComponent<Animator>();
      StartCoroutine("FadeOutBlack");
    }

    public IEnumerator FadeOutBlack()
    {
      anim.Play("FadeOut");
      yield return new WaitForSeconds(2);
      fader.SetActive(false);
    }

    public void SceneFade()
    {
        StartCoroutine("FadeInBlack");
    }
    public IEnumerator FadeInBlack()
    {
      fader.SetActive(true);
      yield return new WaitForSeconds(2);
    }

}
