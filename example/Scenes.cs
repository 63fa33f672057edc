/*
 * The scenes, as the Unity editor would have saved them: MainMenu, and the story scenes from
 * Introduction to SceneEight built from one shared layout that holds only what the scripts look up
 * or keep in fields. IntroDialogue is the Introduction in its older form, run by IntroDialogue
 * instead of Dialogue and IntroEvents. Dialogue lines are placeholders that show their scene and
 * index; art is a placeholder label such as "(room 2)".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KoganeUnityLib;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from nothing into Engine.objects. The host's commands and the tests find these
/// objects by name or path through GameObject.Find, so renaming or moving an object here changes
/// what those lookups return.
/// </summary>
public static class Scenes
{
    public const float typingSpeed = 30;

    /// <summary>The story scenes in order, each with its number of dialogue lines.</summary>
    public static readonly (string name, int lines)[] story =
    {
        ("Introduction", 14), ("SceneTwo", 7), ("SceneThree", 8), ("SceneFour", 43),
        ("SceneFive", 9), ("SceneSix", 6), ("SceneSeven", 4), ("SceneEight", 9),
    };

    /// <summary>
    /// Host.Main checks a name here before loading and exits with 1 for any name this rejects;
    /// IntroDialogue is accepted although it is not an entry in story.
    /// </summary>
    public static bool Exists(string name) => name == "MainMenu" || name == "IntroDialogue" || story.Any(s => s.name == name);

    /// <summary>
    /// Host.Load installs this as Engine.buildScene. Engine.Load clears objects, behaviours and
    /// coroutines before calling it, so each build starts from an empty scene; a scene asked for
    /// through SceneManager.LoadScene is built at the end of that frame.
    /// </summary>
    public static void Build(string name)
    {
        // The header is printed on every load, so the console also shows the scene changes the
        // game makes itself.
        Console.WriteLine("== " + name + " ==");
        if (name == "MainMenu")
            Menu();
        else
            Story(name);
    }

    /// <summary>
    /// The GameObject constructor registers every object in Engine.objects. A label adds a
    /// TextMeshProUGUI, which Host.Print shows only while the object and all its parents are
    /// active.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true, string label = null)
    {
        GameObject o = new GameObject(name, parent);
        o.SetActive(active);
        if (label != null)
            o.AddComponent<TextMeshProUGUI>().text = label;
        return o;
    }

    /// <summary>
    /// The label "[name]" makes Host.Print list the button. Callers that pass a null click assign
    /// onClick afterwards, once the component the click calls has been added.
    /// </summary>
    static Button Btn(string name, GameObject parent, Action click, bool active = true)
    {
        Button button = Obj(name, parent, active, "[" + name + "]").AddComponent<Button>();
        button.onClick = click;
        return button;
    }

    // A text that types out: a dialogue line or a breathing guide line.
    static GameObject Line(string name, GameObject parent, string text, bool active = false)
    {
        GameObject line = Obj(name, parent, active, text);
        line.AddComponent<TMP_Typewriter>();
        return line;
    }

    static GameObject[] Lines(GameObject parent, string prefix, int count, bool firstShown = false)
    {
        GameObject[] lines = Enumerable.Range(0, count).Select(i => Line("Line" + i, parent, prefix + " line " + i, firstShown && i == 0)).ToArray();
        // Because the last index is tagged, count must be at least 1. The tags Story adds later
        // (BackgroundChange, EnviroChange) never fall on this last index for the counts used here.
        lines[count - 1].tag = "SceneChange";
        return lines;
    }

    static void Menu()
    {
        MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
        GameObject canvas = Obj("Canvas", null);
        // OptionsPanel starts inactive, so Close and VolumeSlider are inactive in the hierarchy,
        // and Host.Do refuses to click Close until the panel is shown.
        menu.options = Obj("OptionsPanel", canvas, false, "(options)");
        menu.fader = Obj("Fader", canvas, false, "(fader)");
        MenuButton("Start", canvas, menu.StartGame);
        MenuButton("Options", canvas, menu.Options);
        MenuButton("Quit", canvas, menu.QuitGame);
        MenuButton("Close", menu.options, menu.CloseOptions);
        // Each menu build gets a fresh mixer with no values, so GetFloat finds nothing for
        // "SFXvolume" until something calls SetFloat.
        Obj("VolumeSlider", menu.options, true, "(volume)").AddComponent<SetVolume>().mixer = new AudioMixer();
    }

    static void MenuButton(string name, GameObject parent, Action action)
    {
        Button button = Btn(name, parent, null);
        button.gameObject.AddComponent<AudioSource>();
        ButtonSounds sounds = button.gameObject.AddComponent<ButtonSounds>();
        // The click sound plays before the action, so the Start button's AudioSource is already
        // playing when StartGame runs.
        button.onClick = () => { sounds.PlayButtonClick(); action(); };
    }

    static void Story(string scene)
    {
        // IntroDialogue uses Introduction's entry in story but has 13 lines instead of 14, no
        // events script, and IntroDialogue in place of Dialogue.
        bool older = scene == "IntroDialogue";
        bool intro = older || scene == "Introduction";
        // For IntroDialogue the lookup uses Introduction, so at is 0 and next is SceneTwo; for
        // SceneFive, at is 4 and next is SceneSix.
        int at = Array.FindIndex(story, s => s.name == (older ? "Introduction" : scene));
        // After the last entry, SceneEight, play returns to MainMenu.
        string next = at == story.Length - 1 ? "MainMenu" : story[at + 1].name;

        // All scene scripts share this one ScriptHolder object, and the tests look them up under
        // that name.
        GameObject holder = new GameObject("ScriptHolder");
        holder.AddComponent<GlobalVars>();
        EnviroState enviro = holder.AddComponent<EnviroState>();
        holder.AddComponent<FadeHandler>();
        MultipleChoice choice = holder.AddComponent<MultipleChoice>();
        // Only the eight story scenes get an events script. IntroDialogue gets null, so none of
        // the events wiring at the end applies to it.
        MonoBehaviour events = scene switch
        {
            "Introduction" => holder.AddComponent<IntroEvents>(),
            "SceneTwo" => holder.AddComponent<SceneTwoEvents>(),
            "SceneThree" => holder.AddComponent<SceneThreeEvents>(),
            "SceneFour" => holder.AddComponent<SceneFourEvents>(),
            "SceneFive" => holder.AddComponent<SceneFiveEvents>(),
            "SceneSix" => holder.AddComponent<SceneSixEvents>(),
            "SceneSeven" => holder.AddComponent<SceneSevenEvents>(),
            "SceneEight" => holder.AddComponent<SceneEightEvents>(),
            _ => null,
        };
        // Exactly one of dialogue and introDialogue is non-null, and the wiring at the end checks
        // each one for null.
        Dialogue dialogue = older ? null : holder.AddComponent<Dialogue>();
        IntroDialogue introDialogue = older ? holder.AddComponent<IntroDialogue>() : null;
        PauseMenu pause = holder.AddComponent<PauseMenu>();
        // This is a root object with its own AudioSource, which the walk test looks up by name to
        // check that a photo sound plays.
        new GameObject("CameraSound").AddComponent<AudioSource>();

        GameObject canvas = Obj("Canvas", null);
        // The four rooms fill Rooms indexes 0 to 3, each with an Animator; only the room whose
        // index equals enviro.roomState at build time starts active.
        for (int r = 0; r < 4; r++)
        {
            enviro.Rooms[r] = Obj("Room" + r, canvas, r == enviro.roomState, "(room " + r + ")");
            enviro.Rooms[r].AddComponent<Animator>();
        }
        enviro.border = Obj("Border", canvas);
        // The border starts in borderempty. Its two exits make borderfadein settle into border,
        // and borderfadeout into borderempty, the first time its state is read a second or more
        // after the fade was played.
        Animator border = enviro.border.AddComponent<Animator>();
        border.Play("borderempty");
        border.exits["borderfadein"] = "border";
        border.exits["borderfadeout"] = "borderempty";
        // The car backdrop shows only in the two Introduction forms, and the therapy room shows in
        // every other scene; Dialogue and IntroDialogue are given both.
        GameObject car = Obj("CarScene", canvas, intro, "(car)");
        GameObject therapy = Obj("TherapyRoom", canvas, !intro, "(therapy room)");

        // Lines sit under Dialogue/Text, a path that tells Line0 here apart from the Line0 of each
        // branch, which sits under Branch1 to Branch3.
        GameObject box = Obj("Dialogue", canvas);
        GameObject[] lines = Lines(Obj("Text", box), scene, older ? 13 : story[at].lines);
        if (intro)
            lines[5].tag = "BackgroundChange";
        // Of SceneFive's 9 lines, indexes 1, 3, 5 and 7 become EnviroChange, and index 8 keeps
        // SceneChange.
        if (scene == "SceneFive")
            foreach (int i in new[] { 1, 3, 5, 7 })
                lines[i].tag = "EnviroChange";
        GameObject[] branches = new GameObject[3];
        for (int b = 0; b < 3; b++)
        {
            branches[b] = Obj("Branch" + (b + 1), box, false);
            Lines(branches[b], scene + " branch " + (b + 1), 3, true);
        }
        // Arrow, EndText and Choices start hidden. EndText's label is empty, so Host.Print leaves
        // it out until it is given text.
        GameObject arrow = Obj("Arrow", canvas, false, "v");
        GameObject endText = Obj("EndText", canvas, false, "");
        GameObject choices = Obj("Choices", canvas, false);
        // The three choice buttons pass 1, 0 and -1; in SceneTwo, which starts in room 2, Choice3
        // leaves the room at 1.
        Btn("Choice1", choices, () => choice.ChoiceOne(1));
        Btn("Choice2", choices, () => choice.ChoiceTwo(0));
        Btn("Choice3", choices, () => choice.ChoiceThree(-1));

        // All five exercise components sit on the Note object beside NoteHandler; the walk test
        // finds WalkTech at /Canvas/Note.
        GameObject noteObject = Obj("Note", canvas);
        NoteHandler note = noteObject.AddComponent<NoteHandler>();
        BreathingTech breathing = noteObject.AddComponent<BreathingTech>();
        MusicTech music = noteObject.AddComponent<MusicTech>();
        NameThingsTech naming = noteObject.AddComponent<NameThingsTech>();
        JournalTech journalTech = noteObject.AddComponent<JournalTech>();
        WalkTech walk = noteObject.AddComponent<WalkTech>();
        // NoteImage starts hidden and holds the four exercise buttons and CloseNote; each exercise
        // button passes its own key to StartTechnique.
        note.NoteImage = Obj("NoteImage", noteObject, false, "(note)");
        Btn("Breathing", note.NoteImage, () => note.StartTechnique("breathing"));
        Btn("Listening", note.NoteImage, () => note.StartTechnique("music"));
        Btn("Naming", note.NoteImage, () => note.StartTechnique("namethings"));
        // The journal exercise button is also kept in journalTech.journalEventButton; the journal
        // test expects it to be locked once the journal is confirmed.
        journalTech.journalEventButton = Btn("JournalExercise", note.NoteImage, () => note.StartTechnique("journal"));
        Btn("CloseNote", note.NoteImage, note.CloseNote);
        // ExerciseExit is a child of Note, not of NoteImage, so it can be shown while the note
        // picture is hidden; it starts hidden.
        note.exitButton = Btn("ExerciseExit", noteObject, note.EndTechnique, false).gameObject;
        // The note button is hidden in both Introduction forms and shown in every other scene.
        note.NoteButton = Btn("NoteButton", canvas, note.OpenNote, !intro).gameObject;
        // Only the newer Introduction gets EventOpenNote; the older form does not.
        if (scene == "Introduction")
            note.NoteButton.AddComponent<EventOpenNote>();

        GameObject guide = Obj("BreathingExercise", canvas);
        breathing.GuideText = new[] { "breathe in", "keep breathing in", "breathe out", "keep breathing out" }
            .Select((text, i) => Line("GuideText" + i, guide, text)).ToArray();
        // The guide ring starts hidden. The player ring is active, but its Image is disabled, so
        // Host.Print shows "(PlayerRing, size x)" only once the Image is enabled; the breathing
        // test reads the ring's scale x.
        breathing.guideRing = Obj("GuideRing", guide, false, "(guide ring)");
        breathing.guideRing.AddComponent<Animator>();
        GameObject ring = Obj("PlayerRing", guide);
        ring.AddComponent<Animator>();
        breathing.playerRing = ring.AddComponent<Image>();
        breathing.playerRing.enabled = false;

        // Sound1 to Sound5 sit in the hidden MusicButtons group. Each has its own AudioSource, and
        // its click is wired to that button's own MusicButton.PlaySound.
        music.MusicButtons = Obj("MusicButtons", canvas, false);
        for (int s = 1; s <= 5; s++)
        {
            Button button = Btn("Sound" + s, music.MusicButtons, null);
            MusicButton sound = button.gameObject.AddComponent<MusicButton>();
            sound.sound = button.gameObject.AddComponent<AudioSource>();
            button.onClick = sound.PlaySound;
        }

        // Activator starts hidden under NameThingsExercise. Host.Do's type command writes to
        // /Canvas/NameThingsExercise/Activator/Input by full path, so this nesting must stay as it
        // is.
        GameObject activator = Obj("Activator", Obj("NameThingsExercise", canvas), false);
        naming.inputField = Obj("Input", activator).AddComponent<TMP_InputField>();
        GameObject slots = Obj("VisibleTexts", activator);
        for (int s = 0; s < 5; s++)
            Obj("Slot" + s, slots, false, "");
        // Fourteen lower-case words, handed to the naming exercise as its list.
        naming.thingsList = new List<string> { "lamp", "shelf", "bookshelf", "cubby", "clothing", "shoes", "pants", "book", "bed", "window", "desk", "chair", "plant", "rug" };

        // Page1 to Page3 start hidden under the hidden JournalImage, which also holds the Next,
        // Previous and CloseJournal buttons wired to JournalHandler.
        GameObject journalObject = Obj("Journal", canvas);
        JournalHandler journal = journalObject.AddComponent<JournalHandler>();
        GameObject journalImage = Obj("JournalImage", journalObject, false, "(journal)");
        GameObject pages = Obj("Pages", journalImage);
        for (int p = 1; p <= 3; p++)
            Obj("Page" + p, pages, false, "(journal page " + p + ")");
        journalTech.journalExit = Btn("CloseJournal", journalImage, journal.CloseJournal).gameObject;
        Btn("Next", journalImage, journal.NextPage);
        Btn("Previous", journalImage, journal.PrevPage);
        // NewPage starts hidden and holds Confirm and the dropdowns Feeling, Place and Moment,
        // which are the names the pick command looks up; each dropdown starts at value 0.
        journalTech.newPage = Obj("NewPage", journalImage, false, "(new page)");
        Btn("Confirm", journalTech.newPage, journalTech.SubmitResponses);
        GameObject dropdowns = Obj("Dropdowns", journalTech.newPage);
        foreach (string question in new[] { "Feeling", "Place", "Moment" })
            Obj(question, dropdowns).AddComponent<TMP_Dropdown>();
        // The journal button starts shown; SceneFour's events get it as journalBut, together with
        // the Journal object.
        GameObject journalButton = Btn("JournalButton", canvas, journal.OpenJournal).gameObject;

        // Photo1 to Photo5 sit in the hidden PhotoButtons group. Each has a hidden Picture child
        // with an Animator, and its click calls that button's PhotoButton.ShowPhoto.
        walk.PhotoButtons = Obj("PhotoButtons", canvas, false);
        for (int p = 1; p <= 5; p++)
        {
            Button button = Btn("Photo" + p, walk.PhotoButtons, null);
            PhotoButton photo = button.gameObject.AddComponent<PhotoButton>();
            photo.photo = Obj("Picture", button.gameObject, false, "(photo " + p + ")");
            photo.photo.AddComponent<Animator>();
            button.onClick = photo.ShowPhoto;
        }

        // The fader starts shown with an Animator, and this same object is handed to Dialogue or
        // IntroDialogue.
        GameObject fader = Obj("Fader", canvas, true, "(fader)");
        fader.AddComponent<Animator>();
        // PauseMenu starts hidden and holds Resume, ShowCredits, QuitToMenu, five unlabelled
        // panels (Panel3 to Panel7) and a hidden Credits label.
        pause.pauseMenu = Obj("PauseMenu", canvas, false, "(paused)");
        Btn("Resume", pause.pauseMenu, pause.Resume);
        Btn("ShowCredits", pause.pauseMenu, pause.OpenCredits);
        Btn("QuitToMenu", pause.pauseMenu, pause.Quit);
        for (int p = 3; p < 8; p++)
            Obj("Panel" + p, pause.pauseMenu);
        Obj("Credits", pause.pauseMenu, false, "(credits)");

        (breathing.endText, breathing.arrow, breathing.text) = (endText, arrow, box);
        (music.endText, music.arrow, music.text) = (endText, arrow, box);
        (naming.endText, naming.arrow, naming.text) = (endText, arrow, box);
        (journalTech.endText, journalTech.arrow, journalTech.text) = (endText, arrow, box);
        (walk.endText, walk.arrow, walk.text) = (endText, arrow, box);
        // All five exercises share the single EndText, Arrow and dialogue box assigned just above;
        // only breathing also gets a typing speed.
        breathing.m_speed = typingSpeed;
        choice.choices = choices;
        choice.anim = choices.AddComponent<Animator>();
        (choice.branch1, choice.branch2, choice.branch3, choice.text) = (branches[0], branches[1], branches[2], box);
        // Dialogue's currentBG is the car and its newBG the therapy room; nextSceneName comes from
        // story, so SceneEight's is MainMenu.
        if (dialogue != null)
            (dialogue.nextSceneName, dialogue.text, dialogue.arrow, dialogue.fader, dialogue.currentBG, dialogue.newBG, dialogue.m_speed) =
                (next, box, arrow, fader, car, therapy, typingSpeed);
        // IntroDialogue gets the 13-line array itself, plus the note button.
        if (introDialogue != null)
            (introDialogue.texts, introDialogue.text, introDialogue.arrow, introDialogue.fader, introDialogue.carScene, introDialogue.therapyScene, introDialogue.noteBut, introDialogue.m_speed) =
                (lines, box, arrow, fader, car, therapy, note.NoteButton, typingSpeed);
        // Introduction's events get the box and the note button, SceneTwo's get the box, and
        // SceneFour's get the journal button and Journal object; the remaining events scripts get
        // no fields here.
        if (events is IntroEvents introEvents)
            (introEvents.text, introEvents.noteBut) = (box, note.NoteButton);
        if (events is SceneTwoEvents two)
            two.text = box;
        if (events is SceneFourEvents four)
            (four.journalBut, four.journal) = (journalButton, journalObject);
    }
}
