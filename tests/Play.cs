// Loads a scene of the example and plays it with the example's own commands.
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Scene(string name, float seconds = 1)
    {
        Time.timeScale = 1;
        Engine.quit = false;
        EventSystem.current.pointerOverUI = false;
        Host.Load(name);
        Engine.Run(seconds);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    /// <summary>Presses Enter until that dialogue line is shown whole; a line types out within the second after a press.</summary>
    public static void ReadTo(int index)
    {
        while (Dialogue.i < index)
            Host.Do("");
        Assert.False(Dialogue.inProgress);
    }

    public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name).activeInHierarchy;
    public static Dialogue Dialogue => Get<Dialogue>("ScriptHolder");
    public static int Room => Get<EnviroState>("ScriptHolder").roomState;
    public static string Line => Dialogue.texts[Dialogue.i].GetComponent<TextMeshProUGUI>().text;
    public static string Event => Get<GlobalVars>("ScriptHolder").EventName;
    /// <summary>The scene now built, told by its first dialogue line or the main menu's object.</summary>
    public static string Loaded => GameObject.Find("Menu") != null ? "MainMenu" : Get<TextMeshProUGUI>("Text/Line0").text.Split(' ')[0];
    public static bool Locked(string name) => !Get<UnityEngine.UI.Button>(name).interactable;
}
