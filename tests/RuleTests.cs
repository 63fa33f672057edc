// The rules, branches and error paths the jobs rest on.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void RoomStateIgnoresAStepPastEitherEnd()
    {
        Play.Scene("SceneTwo");
        EnviroState enviro = Play.Get<EnviroState>("ScriptHolder");
        // The scene starts in room 0, as the first step of 2 lands on 2; the next step of 1
        // reaches 3. From 3 a step of -4 would give -1 and is dropped, 3 minus 3 gives 0, and a
        // further -1 is dropped again, so the room stays between 0 and 3.
        enviro.AdjustRoom(2);
        Assert.Equal(2, enviro.roomState);
        enviro.AdjustRoom(1);
        Assert.Equal(3, enviro.roomState);
        enviro.AdjustRoom(-4);
        Assert.Equal(3, enviro.roomState);
        enviro.AdjustRoom(-3);
        enviro.AdjustRoom(-1);
        Assert.Equal(0, enviro.roomState);
    }

    /// <summary>
    /// The cases show that "-ves" becomes "-f", "-ies" becomes "-y", "clothes" maps to "clothing",
    /// "shoes" and "pants" stay as they are, and an empty word stays empty.
    /// </summary>
    [Theory]
    [InlineData("clothes", "clothing")]
    [InlineData("shelves", "shelf")]
    [InlineData("bookshelves", "bookshelf")]
    [InlineData("cubbies", "cubby")]
    [InlineData("shoes", "shoes")]
    [InlineData("pants", "pants")]
    [InlineData("books", "book")]
    [InlineData("lamp", "lamp")]
    [InlineData("", "")]
    public void SingularTurnsPluralsIntoTheListsForm(string word, string expected)
    {
        Assert.Equal(expected, new NameThingsTech().singular(word));
    }

    [Fact]
    public void QuittingTheJournalWithAnAnswerMissingLeavesItOpenForLater()
    {
        Play.Scene("SceneSeven");
        // Only Feeling and Place are picked before exiting, so the room must stay 0, no new page
        // may appear, and the exercise button stays clickable.
        Play.Do("click NoteButton", "click JournalExercise", "pick Feeling 1", "pick Place 1", "click ExerciseExit");
        Assert.Equal(0, Play.Room);
        Assert.False(Play.Shown("NewPage"));
        Assert.True(Play.Shown("EndText"));
        Assert.False(Play.Locked("JournalExercise"));
    }

    [Fact]
    public void JournalPagesStopAtTheFirstAndLast()
    {
        Play.Scene("SceneSeven");
        JournalHandler journal = Play.Get<JournalHandler>("Journal");
        journal.PrevPage();
        Assert.Equal(0, journal.currentPage);
        // Four turns from page 0 stop at 2, so the last page is index 2.
        for (int turn = 0; turn < 4; turn++)
            journal.NextPage();
        Assert.Equal(2, journal.currentPage);
    }

    [Fact]
    public void NoteWithAnUnknownExerciseOnlyShowsAndHidesTheExit()
    {
        Play.Scene("SceneSeven");
        NoteHandler note = Play.Get<NoteHandler>("/Canvas/Note");
        note.OpenNote();
        // An exercise name that matches nothing shows the exit but leaves the note image hidden
        // and no event name set.
        note.StartTechnique("walk");
        Assert.True(Play.Shown("ExerciseExit"));
        Assert.False(Play.Shown("NoteImage"));
        Assert.Equal("", Play.Event);
        note.EndTechnique();
        Play.Do("wait 1");
        Assert.False(Play.Shown("ExerciseExit"));
        Assert.False(Play.Shown("EndText"));
    }

    [Fact]
    public void SubmitWithThePointerOverTheUiDoesNothing()
    {
        Play.Scene("SceneTwo");
        Play.Do("pointer on", "");
        Assert.Equal(0, Play.Dialogue.i);
        Play.Do("pointer off");
        Play.ReadTo(6);
        Play.Do("pointer on", "");
        Assert.False(Play.Shown("Choices"));
        Assert.Equal(6, Play.Dialogue.i);
    }

    [Fact]
    public void BackgroundChangeLineSwapsTheBackgroundBehindTheFader()
    {
        Play.Scene("Introduction", 3);
        Play.ReadTo(5);
        // This press shows the Fader first. The background swaps within a second behind it, and
        // the Fader is gone about three seconds after the press.
        Play.Do("");
        Assert.True(Play.Shown("Fader"));
        Assert.True(Play.Shown("CarScene"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("CarScene"));
        Assert.True(Play.Shown("TherapyRoom"));
        Play.Do("wait 2");
        Assert.False(Play.Shown("Fader"));
    }
}
