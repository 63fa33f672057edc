/*
 * Stand-in for the typewriter library (KoganeUnityLib.TMP_Typewriter), written from its callers:
 * the library is not on this machine and no registry serves it. Play types a text into its
 * object's TextMeshProUGUI at a number of characters per second of game time and then calls
 * onComplete; Skip shows the whole text at once.
 */
using System;
using TMPro;
using UnityEngine;

namespace KoganeUnityLib
{
    public class TMP_Typewriter : MonoBehaviour
    {
        string text;
        float speed;
        float startedAt;
        Action onComplete;
        bool typing;

        public void Play(string text, float speed, Action onComplete)
        {
            this.text = text;
            this.speed = speed;
            this.onComplete = onComplete;
            startedAt = Time.time;
            typing = true;
            GetComponent<TextMeshProUGUI>().text = text;
            GetComponent<TextMeshProUGUI>().maxVisibleCharacters = 0;
        }

        /// <summary>Shows the whole text; does nothing when nothing is being typed.</summary>
        public void Skip(bool withCallbacks = true)
        {
            if (!typing) return;
            typing = false;
            GetComponent<TextMeshProUGUI>().maxVisibleCharacters = text.Length;
            if (withCallbacks) onComplete?.Invoke();
        }

        void Update()
        {
            if (!typing) return;
            int shown = (int)((Time.time - startedAt) * speed);
            if (shown >= text.Length)
                Skip();
            else
                GetComponent<TextMeshProUGUI>().maxVisibleCharacters = shown;
        }
    }
}
