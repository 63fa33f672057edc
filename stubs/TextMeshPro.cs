/*
 * Stand-in for TextMeshPro (the TMPro namespace). It is not on this machine and no registry serves
 * it, so this plain stand-in holds only the members the scripts use; it draws nothing. A text
 * shows its first maxVisibleCharacters characters.
 */
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
        public bool interactable = true;
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }
}
