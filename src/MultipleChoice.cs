/*
 * Offers a three-way choice in the middle of Dialogue and swaps its lines for the chosen branch.
 * ActivateChoices pauses Dialogue and shows the choices, keeping the current line as the prompt.
 * Each Choice method loads its branch's children into Dialogue.texts from index 0, adjusts the
 * room state by the button's modifier and starts DeactivateChoices. That hides the prompt, resumes
 * Dialogue and removes the panel 0.75 s after its pop-out animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MultipleChoice : MonoBehaviour
{
    public GameObject choices;
    public GameObject branch1;
    public GameObject branch2;
    public GameObject branch3;
    public GameObject text;
    public GameObject promptText;

    private Dialogue dialScript;
    private EnviroState enviroScript;
    public Animator anim;
    public int modifierNum;

    // Start is called before the first frame update
    void Start()
    {
        dialScript = gameObject.GetComponent<Dialogue>();
        enviroScript = gameObject.GetComponent<EnviroState>();
    }

    public void ActivateChoices()
    {
        // Read before i is overwritten, so DeactivateChoices can hide it.
        promptText = dialScript.texts[dialScript.i];
        dialScript.i = -1;
        dialScript.dialogueActive = false;
        choices.SetActive(true);
    }

    public IEnumerator DeactivateChoices()
    {
        promptText.SetActive(false);
        dialScript.dialogueActive = true;
        anim.Play("ChoicePopOut");
        yield return new WaitForSeconds(0.75f);
        choices.SetActive(false); 
    }

    /// <summary>
    /// Uses the parameter, not the modifierNum field: -1 at state 1 gives 0, but at state 0 it is
    /// rejected. Only roomState changes; rooms update when Dialogue passes an EnviroChange line.
    /// </summary>
    public void ChoiceOne(int modifierNum)
    {
        dialScript.i = 0;
        branch1.SetActive(true);
        int childNum = branch1.transform.childCount;
        // Replaces Dialogue's line list outright, for it to walk from index 0.
        dialScript.texts = new GameObject[branch1.transform.childCount];
        Debug.Log(childNum);
        for (int x = 0; x < childNum; x++)
        {
            dialScript.texts[x] = branch1.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);
        StartCoroutine("DeactivateChoices");
    }

    public void ChoiceTwo(int modifierNum)
    {
        dialScript.i = 0;
        branch2.SetActive(true);
        int childNum = branch2.transform.childCount;
        dialScript.texts = new GameObject[branch2.transform.childCount];
        for (int x = 0; x < childNum; x++)
        {
            dialScript.texts[x] = branch2.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);
        StartCoroutine("DeactivateChoices");
    }

    public void ChoiceThree(int modifierNum)
    {
        dialScript.i = 0;
        branch3.SetActive(true);
        int childNum = branch3.transform.childCount;
        dialScript.texts = new GameObject[branch3.transform.childCount];
        for (int x = 0; x < childNum; x++)
        {
            dialScript.texts[x] = branch3.transform.GetChild(x).gameObject;
        }
        enviroScript.AdjustRoom(modifierNum);
        StartCoroutine("DeactivateChoices");
    }
}
