/*
 * Controls the journal overlay. Start finds the page container, page buttons and journal button by
 * fixed child positions and paths, then collects the pages. Update matches the page buttons to the
 * current page and disables the journal button while any EventName is set. OpenJournal, NextPage
 * and PrevPage show one page at a time, and the page is kept between openings.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class JournalHandler : MonoBehaviour
{
    [System.NonSerialized]
    public GameObject JournalImage;
    GameObject JournalButton = null;

    private GameObject pages;
    [System.NonSerialized]
    public GameObject[] pagesArray = new GameObject[2];
    [System.NonSerialized]
    public int currentPage = 0;
    private GameObject nextButton;
    private GameObject prevButton;
    private GameObject scriptHolder;
    private string currentEvent;
    /// <summary>
    /// Update rewrites this each frame from EventName, so a value set from elsewhere does not
    /// stick.
    /// </summary>
    public bool journalActive = true;

   
    // Start is called before the first frame update
    public void Start()
    {
        scriptHolder = GameObject.Find("ScriptHolder");
        // Child order matters: child 0 is the journal image, whose child 0 holds the pages and
        // children 2 and 3 are the next and previous buttons.
        JournalImage = gameObject.transform.GetChild(0).gameObject;
        pages = JournalImage.transform.GetChild(0).gameObject;
        nextButton = JournalImage.transform.GetChild(2).gameObject;
        prevButton = JournalImage.transform.GetChild(3).gameObject;
        JournalButton = GameObject.Find("/Canvas/JournalButton");

        int childNum = pages.transform.childCount;
        pagesArray = new GameObject[pages.transform.childCount];
        for (int x = 0; x < childNum; x++)
        {
            pagesArray[x] = pages.transform.GetChild(x).gameObject;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Toggles only on mismatch; with a single page both buttons end up hidden.
        if (currentPage == 0 && prevButton.activeSelf)
        {
            prevButton.SetActive(false);
        }
        else if (currentPage != 0 && !prevButton.activeSelf)
        {
            prevButton.SetActive(true);
        }

        if (currentPage == pagesArray.Length - 1 && nextButton.activeSelf)
        {
            nextButton.SetActive(false);
        }
        else if (currentPage != pagesArray.Length - 1 && !nextButton.activeSelf)
        {
            nextButton.SetActive(true);
        }

        if (journalActive == false && JournalButton.GetComponent<Button>().interactable)
        {
            JournalButton.GetComponent<Button>().interactable = false;
        }
        else if (journalActive == true && !JournalButton.GetComponent<Button>().interactable)
        {
            JournalButton.GetComponent<Button>().interactable = true;
        }

        // Runs after the button sync, so it reads this frame's button state; the button takes on
        // the new journalActive next frame.
        if (scriptHolder.GetComponent<GlobalVars>().EventName != "" && JournalButton.GetComponent<Button>().interactable)
        {
            journalActive = false;
        }
        else if (scriptHolder.GetComponent<GlobalVars>().EventName == "" && !JournalButton.GetComponent<Button>().interactable)
        {
            journalActive = true;
        }
    }

    public void OpenJournal()
    {
        JournalImage.SetActive(true);
        // Opens on the last viewed page, since currentPage is kept.
        pagesArray[currentPage].SetActive(true);
    }

    public void CloseJournal()
    {
        JournalImage.SetActive(false);
    }

    public void NextPage()
    {
        // Bounds-checked, so extra clicks at either end do nothing.
        if (currentPage < pagesArray.Length - 1)
        {
            pagesArray[currentPage].SetActive(false);
            currentPage += 1;
            pagesArray[currentPage].SetActive(true);
        }
    }

    public void PrevPage()
    {
        if (currentPage > 0)   
        {
            pagesArray[currentPage].SetActive(false);
            currentPage -= 1;
            pagesArray[currentPage].SetActive(true);
        }
    }
}
