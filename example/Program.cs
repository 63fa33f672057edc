/*
 * Starts the game as Unity would: loads a scene (MainMenu, or the one named as the argument) and
 * runs its frames. It reads one command a line from standard input, runs one second of game time
 * after it (N seconds for wait and hold), then prints the text now on screen.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "MainMenu";
        if (!Scenes.Exists(scene))
        {
            Console.WriteLine("No scene named " + scene);
            return 1;
        }
        Load(scene);
        Engine.Run(1);
        Print();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Do(line);
            if (!Engine.quit)
                Print();
        }
        return 0;
    }

    public static void Load(string scene)
    {
        Engine.buildScene = Scenes.Build;
        Engine.Load(scene);
    }

    /// <summary>Carries out one command and runs the game time that follows it.</summary>
    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0;
        switch (words.FirstOrDefault())
        {
            case null: Tap(KeyCode.Return); return;
            case "space": Tap(KeyCode.Space); return;
            case "esc": Tap(KeyCode.Escape); return;
            case "hold":
                Input.Press(KeyCode.Return);
                Engine.Run(number);
                Input.Release();
                return;
            case "wait": Engine.Run(number); return;
            case "click":
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button != null && button.gameObject.activeInHierarchy && button.interactable)
                    button.onClick();
                else
                    Console.WriteLine(words[1] + " can't be clicked");
                break;
            case "pick": GameObject.Find(words[1]).GetComponent<TMP_Dropdown>().value = (int)number; break;
            case "type":
                GameObject.Find("/Canvas/NameThingsExercise/Activator/Input").GetComponent<TMP_InputField>().text = words[1];
                Tap(KeyCode.Return);
                return;
            case "volume":
                SetVolume volume = GameObject.Find("VolumeSlider").GetComponent<SetVolume>();
                volume.SetLevel(number);
                volume.mixer.GetFloat("SFXvolume", out float decibels);
                Console.WriteLine("SFXvolume " + decibels.ToString("0.0", CultureInfo.InvariantCulture) + " dB");
                break;
            case "pointer": EventSystem.current.pointerOverUI = words[1] == "on"; break;
            default: Console.WriteLine("Commands: (empty line), space, esc, hold N, click NAME, pick NAME N, type WORD, volume V, pointer on|off, wait N"); return;
        }
        Engine.Run(1);
    }

    // A key is down for one frame, then released; a second of game time follows the press.
    static void Tap(KeyCode key)
    {
        Input.Press(key);
        Engine.RunFrame();
        Input.Release();
        Engine.Run(1);
    }

    /// <summary>Prints each text on screen as far as it has typed, and each image shown with its size.</summary>
    static void Print()
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            string shown = text?.text.Substring(0, Math.Min(text.maxVisibleCharacters, text.text.Length));
            if (!string.IsNullOrEmpty(shown))
                Console.WriteLine("  | " + shown + (o.GetComponent<Button>()?.interactable == false ? " (locked)" : ""));
            if (o.GetComponent<Image>()?.enabled == true)
                Console.WriteLine("  | (" + o.name + ", size " + o.transform.localScale.x.ToString("0.0", CultureInfo.InvariantCulture) + ")");
        }
        Console.WriteLine();
    }
}
