// One test for each job in JOBS.md, played through the example's scenes and commands.
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts with Play.Scene and sends commands in the words Host.Do accepts: an empty line
/// for Return, click NAME, wait N, hold N, pick NAME N and type WORD. It then checks objects looked
/// up by the names Scenes gives them.
/// </summary>
public class JobTests
{
    static bool Playing(string state, string name) => Play.Get<Animator>(name).GetCurrentAnimatorStateInfo(0).IsName(state);
    /// <summary>
    /// The player ring's size, read from the x of its scale.
    /// </summary>
    static float RingSize => GameObject.Find("PlayerRing").transform.localScale.x;

    [Fact]
    public void MainMenuOpensOptionsAndStartsOrQuitsBehindTheFader()
    {
        Play.Scene("MainMenu");
        Play.Do("click Options");
        Assert.True(Play.Shown("OptionsPanel"));
        Play.Do("click Close");
        Assert.False(Play.Shown("OptionsPanel"));
        Play.Do("click Start");
        // The Start button's AudioSource must already be playing, because MenuButton plays the
        // click sound before StartGame runs.
        Assert.True(Play.Get<AudioSource>("Start").isPlaying);
        Assert.True(Play.Shown("Fader"));
        Play.Do("wait 2");
        Assert.Equal("Introduction", Play.Loaded);

        Play.Scene("MainMenu");
        // Quit does not end the run at once: Engine.quit is still false after the click and
        // becomes true only within the next two seconds, while the fader shows.
        Play.Do("click Quit");
        Assert.True(Play.Shown("Fader"));
        Assert.False(Engine.quit);
        Play.Do("wait 2");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VolumeSliderSetsTheMixerInDecibels()
    {
        Play.Scene("MainMenu");
        Play.Do("click Options", "volume 0.5");
        Play.Get<SetVolume>("VolumeSlider").mixer.GetFloat("SFXvolume", out float decibels);
        // -6.02 is 20 × log10(0.5) ≈ -6.0206, the level 0.5 in decibels; the tolerance of 0.01
        // covers the rounding.
        Assert.Equal(-6.02f, decibels, 0.01f);
    }

    [Fact]
    public void PauseMenuFreezesGameTimeUntilResumedAndQuitsToTheMainMenu()
    {
        Play.Scene("SceneTwo");
        // While the game is paused, three seconds of waiting leave both the pause menu and the
        // fader shown.
        Play.Do("esc", "wait 3");
        Assert.True(Play.Shown("PauseMenu"));
        Assert.True(Play.Shown("Fader"));
        Play.Do("click ShowCredits");
        Assert.True(Play.Shown("Credits"));
        Play.Do("click Resume", "wait 1");
        Assert.False(Play.Shown("PauseMenu"));
        Assert.False(Play.Shown("Fader"));
        Play.Do("esc", "click QuitToMenu");
        Assert.Equal("MainMenu", Play.Loaded);
        // Time.timeScale is a static field that Engine.Load does not reset, so it must be back at
        // 1 after quitting; at 0, RunFrame would advance no game time in the menu.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SceneFadesInAtStartAndFadesOutBeforeTheNextScene()
    {
        Play.Scene("SceneSeven");
        // At the start of SceneSeven, the fader's Animator is in FadeOut and the fader is shown;
        // two seconds later the fader is hidden.
        Assert.True(Playing("FadeOut", "Fader"));
        Assert.True(Play.Shown("Fader"));
        Play.Do("wait 2");
        Assert.False(Play.Shown("Fader"));
        Play.ReadTo(3);
        Play.Do("");
        Assert.True(Play.Shown("Fader"));
        Assert.Equal("SceneSeven", Play.Loaded);
        Play.Do("wait 1");
        Assert.Equal("SceneEight", Play.Loaded);
    }

    [Fact]
    public void DialogueTypesALineShowsItWholeOnSubmitThenMovesOn()
    {
        Play.Scene("SceneTwo", 0.2f);
        TextMeshProUGUI first = Play.Get<TextMeshProUGUI>("Text/Line0");
        Assert.InRange(first.maxVisibleCharacters, 1, first.text.Length - 1);
        Play.Do("");
        Assert.Equal(0, Play.Dialogue.i);
        Assert.True(first.maxVisibleCharacters >= first.text.Length);
        Play.Do("");
        Assert.Equal("SceneTwo line 1", Play.Line);
        Assert.False(Play.Shown("Text/Line0"));
    }

    [Fact]
    public void IntroductionOpensTheNoteAtLineElevenAndWaitsForAnExercise()
    {
        Play.Scene("Introduction");
        Assert.Equal(1, Play.Room);
        Play.ReadTo(11);
        Assert.False(Play.Shown("NoteButton"));
        Play.Do("", "");
        Assert.True(Play.Shown("NoteImage"));
        Assert.Equal(11, Play.Dialogue.i);
        Play.Do("click Naming", "click ExerciseExit", "");
        Assert.True(Play.Dialogue.dialogueActive);
        Assert.Equal(12, Play.Dialogue.i);
    }

    [Fact]
    public void OlderIntroductionSwapsTheSceneShowsTheNoteAndLoadsSceneTwo()
    {
        Play.Scene("IntroDialogue");
        IntroDialogue intro = Play.Get<IntroDialogue>("ScriptHolder");
        while (intro.i < 6)
            Play.Do("");
        Assert.True(Play.Shown("Fader"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("CarScene"));
        Assert.True(Play.Shown("TherapyRoom"));
        // At i 12, the last of its 13 lines and the one tagged SceneChange, the note button shows
        // and the dialogue box is hidden. Two more submits and a second then load SceneTwo, the
        // entry after Introduction.
        while (intro.i < 12)
            Play.Do("");
        Assert.True(Play.Shown("NoteButton"));
        Assert.False(Play.Shown("/Canvas/Dialogue"));
        Play.Do("", "", "wait 1");
        Assert.Equal("SceneTwo", Play.Loaded);
    }

    [Fact]
    public void ChoiceMakesItsBranchTheDialogueAndMovesTheRoom()
    {
        Play.Scene("SceneTwo");
        Play.ReadTo(6);
        // Choice3 passes -1, which moves SceneTwo's room from 2 to 1, and branch 3 becomes the
        // text being read.
        Play.Do("", "click Choice3");
        Assert.Equal(1, Play.Room);
        Assert.True(Playing("ChoicePopOut", "Choices"));
        Assert.False(Play.Shown("Choices"));
        Assert.Equal("SceneTwo branch 3 line 0", Play.Line);
        Play.Do("");
        Assert.Equal("SceneTwo branch 3 line 1", Play.Line);
    }

    [Fact]
    public void RoomRedrawShowsTheRoomFadesTheOthersAndMovesTheBorder()
    {
        Play.Scene("SceneTwo", 2);
        EnviroState enviro = Play.Get<EnviroState>("ScriptHolder");
        // AdjustRoom(-1) followed by UpdateState shows room 1 and plays LinesFadeOut on room 2,
        // which is hidden a second later. The border fades in on the move to 1 and fades out on
        // the move back to 2.
        enviro.AdjustRoom(-1);
        enviro.UpdateState();
        Assert.True(Play.Shown("Room1"));
        Assert.True(Playing("LinesFadeOut", "Room2"));
        Assert.True(Playing("borderfadein", "Border"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("Room2"));
        enviro.AdjustRoom(1);
        enviro.UpdateState();
        Assert.True(Playing("borderfadeout", "Border"));
    }

    [Fact]
    public void NoteOpensClosesAndStartsAndEndsAnExercise()
    {
        Play.Scene("SceneTwo");
        Play.Do("click NoteButton");
        Assert.True(Play.Shown("NoteImage"));
        Play.Do("click CloseNote");
        Assert.False(Play.Shown("NoteImage"));
        Play.Do("click NoteButton", "click Listening");
        Assert.True(Play.Shown("MusicButtons"));
        Assert.True(Play.Shown("ExerciseExit"));
        // The note button is locked while an exercise runs. Exiting early shows the end text and
        // leaves the room at 2, and the next submit unlocks the button.
        Assert.True(Play.Locked("NoteButton"));
        Play.Do("click ExerciseExit");
        Assert.True(Play.Shown("EndText"));
        Assert.False(Play.Shown("ExerciseExit"));
        Assert.Equal(2, Play.Room);
        Play.Do("");
        Assert.False(Play.Locked("NoteButton"));
    }

    [Fact]
    public void BreathingInStepWithTheGuideSucceedsOnceAndALaterExitDoesNot()
    {
        Play.Scene("SceneSeven");
        // hold 7 keeps Return and Submit held for seven seconds, which grows the player ring past
        // 1; eight released seconds shrink it again.
        Play.Do("click NoteButton", "click Breathing", "hold 7");
        float held = RingSize;
        Assert.True(held > 1);
        Play.Do("wait 8");
        Assert.True(RingSize < held);
        // The loop runs up to four more held-then-released cycles of eight seconds each, and stops
        // once the event is no longer breathing. Success moves the room from 0 to 1; exiting a
        // second attempt leaves it at 1.
        for (int cycle = 0; cycle < 4 && Play.Event == "breathing"; cycle++)
            Play.Do("hold 8", "wait 8");
        Assert.True(Play.Shown("EndText"));
        Assert.Equal(1, Play.Room);
        Play.Do("");
        Assert.True(Play.Dialogue.dialogueActive);

        Play.Do("click NoteButton", "click Breathing", "click ExerciseExit");
        Assert.Equal(1, Play.Room);
    }

    [Fact]
    public void ListeningToFiveSoundsSucceedsAndStopsThem()
    {
        Play.Scene("SceneSeven");
        // The second click on Sound1 is refused because its button is locked. Four sounds leave
        // the room at 0, and the fifth moves it to 1 and stops Sound1; a second round, starting
        // from room 1, reaches 2.
        Play.Do("click NoteButton", "click Listening", "click Sound1", "click Sound1");
        Assert.True(Play.Get<AudioSource>("Sound1").isPlaying);
        Assert.True(Play.Locked("Sound1"));
        Play.Do("click Sound2", "click Sound3", "click Sound4");
        Assert.Equal(0, Play.Room);
        Play.Do("click Sound5");
        Assert.Equal(1, Play.Room);
        Assert.True(Play.Shown("EndText"));
        Assert.False(Play.Get<AudioSource>("Sound1").isPlaying);

        Play.Do("", "click NoteButton", "click Listening", "click Sound1");
        Assert.True(Play.Get<AudioSource>("Sound1").isPlaying);
        Play.Do("click Sound2", "click Sound3", "click Sound4", "click Sound5");
        Assert.Equal(2, Play.Room);
    }

    [Fact]
    public void NamingFiveThingsInTheRoomSucceeds()
    {
        Play.Scene("SceneSeven");
        // Only two of these four words fill slots, with Slot0 "lamp" and Slot1 "shelf", and Slot2
        // stays hidden; both expected texts are words from thingsList.
        Play.Do("click NoteButton", "click Naming", "type Lamps", "type sofa", "type lamp", "type shelves");
        Assert.Equal("lamp", Play.Get<TextMeshProUGUI>("Slot0").text);
        Assert.Equal("shelf", Play.Get<TextMeshProUGUI>("Slot1").text);
        Assert.False(Play.Shown("Slot2"));
        // Four names leave the room at 0; after the fifth, window, and a second of waiting, the
        // room is 1 and the end text shows.
        Play.Do("type bed", "type desk");
        Assert.Equal(0, Play.Room);
        Play.Do("type window", "wait 1");
        Assert.Equal(1, Play.Room);
        Assert.True(Play.Shown("EndText"));
    }

    [Fact]
    public void JournalConfirmsOnlyWithEveryAnswerChosenAndThenLocks()
    {
        Play.Scene("SceneSeven");
        Play.Do("click NoteButton", "click JournalExercise");
        Assert.True(Play.Shown("NewPage"));
        // Confirm stays locked until all three dropdowns hold a non-zero value, and setting Place
        // back to 0 locks it again, so 0 counts as no answer.
        Play.Do("pick Feeling 1", "pick Place 2");
        Assert.True(Play.Locked("Confirm"));
        Play.Do("pick Moment 1");
        Assert.False(Play.Locked("Confirm"));
        Play.Do("pick Place 0");
        Assert.True(Play.Locked("Confirm"));
        // After Confirm the room moves from 0 to 1, the dropdowns stop taking input, and the
        // journal exercise button is locked.
        Play.Do("pick Place 3", "click Confirm");
        Assert.Equal(1, Play.Room);
        Assert.True(Play.Shown("EndText"));
        Assert.False(Play.Get<TMP_Dropdown>("Feeling").interactable);
        Assert.True(Play.Locked("JournalExercise"));
    }

    [Fact]
    public void JournalTurnsPagesWithinItsEndsAndLocksDuringAnExercise()
    {
        Play.Scene("SceneSeven");
        // The journal opens on Page1 with Previous hidden. After two Next clicks it reopens on
        // Page3 with Next hidden, so the page is kept across closing.
        Play.Do("click JournalButton");
        Assert.True(Play.Shown("Page1"));
        Assert.False(Play.Shown("Previous"));
        Play.Do("click Next", "click Next", "click CloseJournal", "click JournalButton");
        Assert.True(Play.Shown("Page3"));
        Assert.False(Play.Shown("Page2"));
        Assert.False(Play.Shown("Next"));
        Assert.True(Play.Shown("Previous"));
        // The journal button is locked while Listening runs; the final exit ends that exercise.
        Play.Do("click CloseJournal", "click NoteButton", "click Listening");
        Assert.True(Play.Locked("JournalButton"));
        Play.Do("click ExerciseExit");
    }

    [Fact]
    public void WalkShowsFivePhotosAndSucceedsWhenTheLastIsPutAway()
    {
        Play.Scene("SceneEight");
        Play.ReadTo(6);
        Play.Do("");
        for (int p = 1; p <= 5; p++)
        {
            Play.Do("click Photo" + p, "click Photo" + p);
            Assert.True(Play.Get<AudioSource>("CameraSound").isPlaying);
            Assert.True(Play.Shown("Photo" + p + "/Picture"));
            Assert.True(Play.Locked("Photo" + p));
            // The fifth photo gets a half-second hold instead of a tap. After a submit and 0.6 s
            // its picture is hidden, counter is 5 and EndText shows; a further submit and a second
            // hide EndText.
            Play.Do(p < 5 ? "" : "hold 0.5");
        }
        Play.Do("", "wait 0.6");
        Assert.False(Play.Shown("Photo5/Picture"));
        Assert.Equal(5, Play.Get<WalkTech>("/Canvas/Note").counter);
        Assert.True(Play.Shown("EndText"));
        Play.Do("", "wait 1");
        Assert.False(Play.Shown("EndText"));
    }

    [Fact]
    public void SceneTwoStartsAtRoomTwoAndOpensTheChoicesAtLineSix()
    {
        Play.Scene("SceneTwo");
        Assert.Equal(2, Play.Room);
        Play.ReadTo(6);
        Assert.False(Play.Shown("Choices"));
        Play.Do("");
        Assert.True(Play.Shown("Choices"));
        Assert.Equal(-1, Play.Dialogue.i);
    }

    [Fact]
    public void SceneThreeKeepsTheNoteLockedUntilLineFour()
    {
        Play.Scene("SceneThree");
        Assert.Equal(0, Play.Room);
        Play.ReadTo(3);
        Play.Do("click NoteButton");
        Assert.False(Play.Shown("NoteImage"));
        Play.Do("");
        Assert.False(Play.Locked("NoteButton"));
    }

    [Fact]
    public void SceneFourShowsTheJournalButtonAtLineFortyOne()
    {
        Play.Scene("SceneFour");
        Assert.Equal(2, Play.Room);
        Play.ReadTo(41);
        Assert.False(Play.Shown("JournalButton"));
        Play.Do("");
        Assert.True(Play.Shown("JournalButton"));
    }

    [Fact]
    public void SceneFiveWorsensTheRoomAtLinesOneThreeFiveAndSeven()
    {
        Play.Scene("SceneFive");
        Assert.Equal(3, Play.Room);
        Play.ReadTo(2);
        Assert.Equal(2, Play.Room);
        Assert.True(Play.Shown("Room2"));
        Play.ReadTo(8);
        Assert.Equal(0, Play.Room);
    }

    [Fact]
    public void SceneSixWorsensTheRoomTwiceAndOpensTheChoicesOnce()
    {
        Play.Scene("SceneSix");
        Assert.Equal(3, Play.Room);
        Play.ReadTo(2);
        Play.Do("", "wait 1");
        Assert.Equal(2, Play.Room);
        Assert.True(Play.Shown("Room2"));
        Play.ReadTo(5);
        Assert.Equal(1, Play.Room);
        Play.Do("");
        Assert.True(Play.Shown("Choices"));
        Play.Do("click Choice2");
        Play.ReadTo(2);
        Play.Do("");
        Assert.Equal(1, Play.Room);
    }

    [Fact]
    public void SceneSevenRedrawsTheWorstRoom()
    {
        // SceneSeven starts in room 0 with Room0 shown, and Room2 is hidden a second later.
        Play.Scene("SceneSeven");
        Assert.Equal(0, Play.Room);
        Assert.True(Play.Shown("Room0"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("Room2"));
    }

    [Fact]
    public void SceneEightStartsTheWalkOnSubmitAfterLineSixIsRead()
    {
        Play.Scene("SceneEight");
        Play.ReadTo(6);
        Play.Do("");
        Assert.Equal("walk", Play.Event);
        Assert.True(Play.Shown("PhotoButtons"));
        Assert.Equal(6, Play.Dialogue.i);
    }
}
