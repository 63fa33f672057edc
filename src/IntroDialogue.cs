using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using KoganeUnityLib;
using UnityEngine.SceneManagement;

public class IntroDialogue : MonoBehaviour
{
    public GameObject[] texts = new GameObject[2];
    /// <summary>
    /// True while a line types; cleared by the typewriter callback or a skip.
    /// </summary>
    public bool inProgress = false;
    [System.NonSerialized]
    public int i = 0;
    public GameObject text;
    public GameObject arrow;
    public GameObject fader;
    public GameObject carScene;
    public GameObject therapyScene;

    public GameObject noteBut;

    public TMP_Typewriter m_typewriter = null;
    public float m_speed;

    // Start is called before the first frame update
    void Start()
    {  
        m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
        texts[i].SetActive(true);
        inProgress = true;
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () => inProgress = false);
        StartCoroutine("arrowTrigger");
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Submit") && inProgress == false)
        {
            if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                {
                return; //This blocks if the cursor is hovering over a UI object
                }
            // Disabling the component stops Update, so no later press is handled while the scene
            // loads.
            if (i == texts.Length - 1)
            {
                StartCoroutine("NextScene");
                enabled = false;
            }
            else
            {
                nextSentence();
                StartCoroutine("playText");
            }
        }
        if (Input.GetButtonDown("Submit") && inProgress == true)
        {
            if (EventSystem.current.IsPointerOverGameObject()) //Checks if the cursor is hovering over a UI object
                {
                return; //This blocks if the cursor is hovering over a UI object
                }
            m_typewriter.Skip(true);
            inProgress = false;
        }
    }

    private void nextSentence()
    {
        if (text.activeSelf == true)
        {
            if (i == 5)
            {
                StartCoroutine("flashback");
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
            }
            else if (i == 11)
            {
                noteBut.SetActive(true);
                texts[i].SetActive(false);
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
                text.SetActive(false);
            }
            else if (i < texts.Length - 1)
            {
                inProgress = true;
                texts[i].SetActive(false);
                i++;
                m_typewriter = texts[i].GetComponent<TMP_Typewriter>();
            }
            else
            {
                texts[i].SetActive(false);
                Debug.Log("all done!");
                StartCoroutine("NextScene");
            }
            
        }
    }

    /// <summary>
    /// Waits a frame, then shows and types texts[i] and restarts arrowTrigger.
    /// </summary>
    IEnumerator playText()
    {
        yield return null;
        inProgress = true;
        StartCoroutine("arrowTrigger");
        texts[i].SetActive(true);
        m_typewriter.Play(texts[i].GetComponent<TextMeshProUGUI>().text, m_speed, () => inProgress = false);
    }

    /// <summary>
    /// 1.5 s under the fader the car scene is swapped for the therapy scene; FadeOut plays and the
    /// fader hides 1.5 s later.
    /// </summary>
    IEnumerator flashback()
    {
      fader.SetActive(true);
      texts[i].SetActive(false);
      yield return new WaitForSeconds(1.5f);
      carScene.SetActive(false);
      therapyScene.SetActive(true);
      fader.GetComponent<Animator>().Play("FadeOut");
      yield return new WaitForSeconds(1.5f);
      fader.SetActive(false);
    }

    /// <summary>
    /// Hides the arrow every frame while typing, then shows it.
    /// </summary>
    IEnumerator arrowTrigger()
    {
        while (inProgress)
        {
            arrow.SetActive(false);
            yield return null;
        }
        arrow.SetActive(true);
    }

    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("SceneTwo");
    }
}
