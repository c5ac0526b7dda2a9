/*
 * Plays a day's activities through text commands given to Do (waits in seconds, clicks and drags
 * on named objects) and checks texts, active flags, components and saved PlayerPrefs. ToPuzzle and
 * ToDrive are shared routes into the puzzle and the drive. Many checks hinge on how far a wait
 * carries the game clock, so these waits must move with the game's timings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActivityTests : Play
{
    /// <summary>
    /// Skips the dialogue and taps twice so the slider reaches 6 within the 6.5 s wait, then
    /// presses Action, which opens the bus or the school puzzle.
    /// </summary>
    static void ToPuzzle() => Do("wait 2", "click \"Skip Dialogue\"", "click Tap", "click Tap", "wait 6.5", "click Action");

    /// <summary>
    /// Skip completes the opening activity and Next starts the drive, as the reward test below
    /// checks step by step.
    /// </summary>
    static void ToDrive() => Do("click Skip", "click Next");

    [Fact]
    public void DialogueTypesEachSentenceAndFiresItsEvent()
    {
        Do("wait 2");
        Assert.Equal("Good morning!", Text("Sentence"));
        Assert.True(Get<Animator>("Dialogue Box").GetBool("IsOpen"));
        // The first Continue shows the second sentence and its event saves TriggersOpen as 1,
        // while Tap stays hidden until the last Continue closes the box.
        Do("click Continue", "wait 1");
        Assert.Equal("Brush your teeth.", Text("Sentence"));
        Assert.Equal(1, PlayerPrefs.GetInt("TriggersOpen"));
        Assert.False(Active("Tap"));
        Do("click Continue");
        Assert.False(Get<Animator>("Dialogue Box").GetBool("IsOpen"));
        Assert.True(Active("Tap"));
    }

    [Fact]
    public void SkipDialogueFiresEveryRemainingEvent()
    {
        Do("wait 2", "click \"Skip Dialogue\"");
        Assert.False(Get<Animator>("Dialogue Box").GetBool("IsOpen"));
        Assert.Equal(1, PlayerPrefs.GetInt("TriggersOpen"));
        Assert.True(Active("Tap"));
    }

    [Fact]
    public void TapsFillTheSliderAndThenTheActionButtonShows()
    {
        Do("wait 2", "click \"Skip Dialogue\"");
        Assert.Equal("Tap", Get<Image>("Tap").sprite.name);
        // One tap reads 3 after 4 s and a second one reaches 6, the end. At that end the slider
        // and Tap hide, Action shows the Hand sprite and both camera controls are enabled.
        Do("click Tap", "wait 4");
        Assert.Equal(3, Get<Slider>("Task Slider").value, 3);
        Assert.False(Active("Action"));
        Do("click Tap", "wait 3.2");
        Assert.Equal(6, Get<Slider>("Task Slider").value, 3);
        Assert.False(Active("Task Slider"));
        Assert.False(Active("Tap"));
        Assert.True(Active("Action"));
        Assert.Equal("Hand", Get<Image>("Action").sprite.name);
        Assert.True(Get<OrbitCamera>("Main Camera").enabled);
        Assert.True(Get<CameraWallProtector>("Main Camera").enabled);
    }

    [Fact]
    public void TheNextDaysTapTaskStartsFromAnEmptySlider()
    {
        Do("wait 2", "click \"Skip Dialogue\"", "click Tap", "click Tap", "wait 6.5");
        ToDrive();
        // By 5.2 s the drive's countdown has run out, so Next moves to the next day. There the
        // slider must restart at 0, not keep the earlier 6.
        Do("wait 5.2", "click Next", "wait 2", "click \"Skip Dialogue\"");
        Assert.Equal(0, Get<Slider>("Task Slider").value);
        Do("click Tap", "wait 4");
        Assert.Equal(3, Get<Slider>("Task Slider").value, 3);
    }

    [Fact]
    public void PuzzleTakesEachPieceOnItsOwnSlotOnly()
    {
        ToPuzzle();
        // Either puzzle may show, so the piece names come from whichever panel is active.
        string kind = Active("Bus Puzzle") ? "Bus" : "School";
        Vector3 start = Game.Find(kind + " Piece 2").transform.position;
        // On the wrong slot the slot's first child image turns red and the piece returns to its
        // start, compared with Vector3's approximate ==.
        Do($"drag \"{kind} Piece 2\" \"Slot 1\"");
        Assert.Equal(Color.red, Game.Find("Slot 1").transform.GetChild(0).GetComponent<Image>().color);
        Assert.True(Game.Find(kind + " Piece 2").transform.position == start);
        Do($"drag \"{kind} Piece 1\" \"Slot 1\"");
        Assert.True(Game.Find(kind + " Piece 1").transform.position == Game.Find("Slot 1").transform.position);
        Assert.True(Active("Puzzle Panel"));
        // The panel closes once the last piece lands, and the complete panel with $100 follows a
        // second later.
        Do($"drag \"{kind} Piece 2\" \"Slot 2\"");
        Assert.True(Game.Find(kind + " Piece 2").transform.position == Game.Find("Slot 2").transform.position);
        Assert.False(Active("Puzzle Panel"));
        Do("wait 1");
        Assert.True(Active("Complete Panel"));
        Assert.Equal("$100", Text("Reward"));
    }

    [Fact]
    public void CompletePaysTheRewardDoubleCashPaysItAgainAndNextStartsTheDrive()
    {
        Do("click Skip");
        Assert.Equal("$100", Text("Reward"));
        Assert.Equal("$100", Text("Cash"));
        // Double Cash pays the shown reward once more, so reward and cash both read $200. Next
        // then sets the clock to 8:00 AM, swaps the lights and saves Activity and UnlockActivity
        // as 1.
        Do("click \"Double Cash\"");
        Assert.Equal("$200", Text("Reward"));
        Assert.Equal("$200", Text("Cash"));
        Do("click Next");
        Assert.False(Active("Complete Panel"));
        Assert.Equal("8:00 AM", Text("Timer"));
        Assert.True(Active("Day Light"));
        Assert.False(Active("Morning Light"));
        Assert.Equal(1, PlayerPrefs.GetInt("Activity"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockActivity"));
    }

    [Fact]
    public void DriveStartsTheBusAndActionStopsIt()
    {
        ToDrive();
        // On a unit rotation, a w of 1 means no turn at all.
        Assert.Equal(1, Game.Find("Gameplay Camera").transform.rotation.w, 3);
        Do("wait 0.1");
        Assert.True(Active("Bus 1"));
        Assert.True(Game.Find("Bus 1").transform.position == Game.Find("Bus Start").transform.position);
        Assert.True(Game.Find("Car Camera").transform.position == Game.Find("Bus Start").transform.position);
        Assert.True(Get<RCC_CarControllerV3>("Bus 1").enabled);
        Assert.Equal("Drive", Get<Image>("Action").sprite.name);
        Do("click Action");
        Assert.True(Game.Find("Bus 1").transform.position == Game.Find("Bus Stop").transform.position);
        Assert.True(Get<Rigidbody>("Bus 1").isKinematic);
        Assert.True(Active("Arrival Timeline"));
        Assert.Equal("$200", Text("Reward"));
        Assert.Equal(0, PlayerPrefs.GetInt("Activity"));
    }

    [Fact]
    public void DriveStopsByItselfWhenTheCountEnds()
    {
        ToDrive();
        // The countdown starts at 5 and drops one a second, so it reads 1 at 4 s and has ended by
        // 5.1 s, leaving the bus at Bus Stop.
        Do("wait 4");
        Assert.Equal("1", Text("Countdown"));
        Assert.False(Active("Complete Panel"));
        Do("wait 1.1");
        Assert.False(Active("Countdown"));
        Assert.True(Game.Find("Bus 1").transform.position == Game.Find("Bus Stop").transform.position);
        Assert.True(Active("Complete Panel"));
    }

    [Fact]
    public void RestartFailsTheDriveAndStartsItAgain()
    {
        Do("click Skip", "click Pause", "click Next");
        // Console output is captured to find the restart's log line and is restored in finally, so
        // a failing step still gives later tests their console back.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Do("click Restart", "wait 1"); }
        finally { Console.SetOut(console); }
        Assert.Contains("Drive Activity Start", log.ToString());
        // The countdown reading 4 after one second shows the restarted drive runs at normal speed
        // again.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("4", Text("Countdown"));
    }
}
