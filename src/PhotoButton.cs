/*
 * Handles one photo button in the walk exercise. A press plays the camera sound, shows the photo,
 * counts it through WalkTech and disables the button so it counts once. After half a second the
 * photo can be dismissed with Submit, or it goes away by itself when no event is running. Once the
 * spin-out ends, the fifth photo ends the walk with success.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoButton : MonoBehaviour
{
    public bool photoUp = false;

    AudioSource sound;
    GameObject note;
    Animator anim;
    public GameObject photo;
    WalkTech walkScript;
    GameObject scriptHolder;


    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
        note = GameObject.Find("/Canvas/Note");
        sound = GameObject.Find("CameraSound").GetComponent<AudioSource>();
        anim = photo.GetComponent<Animator>();
        walkScript = note.GetComponent<WalkTech>();
    }

    public void Update()
    {
        if (photoUp && Input.GetButtonDown("Submit"))
        {
            StartCoroutine("ByePhoto");
        }
        // An empty EventName means the walk has ended, so any photo still on screen is put away.
        if (photoUp && scriptHolder.GetComponent<GlobalVars>().EventName == "")
        {
            StartCoroutine("ByePhoto");
        }
    }
    public void ShowPhoto()
    {
        sound.Play();
        photo.SetActive(true);
        note.GetComponent<WalkTech>().WalkObjectClicked();
        gameObject.GetComponent<Button>().interactable = false;
        StartCoroutine("Delay");
    }

    public System.Collections.IEnumerator Delay()
    {
        // The half-second wait keeps a Submit press arriving with the click from dismissing the
        // photo at once.
        yield return new WaitForSeconds(.5f);
        photoUp = true;
    }

    public System.Collections.IEnumerator ByePhoto()
    {
        photoUp = false;
        anim.Play("PhotoSpinOut");
        yield return new WaitForSeconds(1f);
        photo.SetActive(false);
        // Success is checked only after the photo leaves, so the fifth photo is seen before the
        // closing line appears.
        if (walkScript.counter == 5)
        {
            walkScript.success = true;
            walkScript.EndWalkTechnique();
        }
    }
}
