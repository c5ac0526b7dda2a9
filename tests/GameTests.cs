/*
 * Checks game-wide behaviour with the same Do commands: saving across a reload, pausing, the
 * network check behind Skip, and the controls hiding while the camera is held.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void SavedGameIsThereAfterLoadingAgain()
    {
        // Skip pays $100 and the Hat leaves $50, and after Game.Load the chosen Bus 2 shows 0.1 s
        // later.
        Do("click Skip", "click Shop");
        ClickItem("Hat");
        Do("click ShopAction", "click OK", "click \"Bus 2\"");
        Game.Load();
        Assert.Equal("$50", Text("Cash"));
        Assert.Equal("8:00 AM", Text("Timer"));
        Assert.True(Active("Hat"));
        Assert.False(Active("Cap"));
        Do("wait 0.1");
        Assert.True(Active("Bus 2"));
        Assert.False(Active("Bus 1"));
    }

    [Fact]
    public void PauseHoldsGameTimeAndResumeRestartsIt()
    {
        // While paused, the countdown stays at 5 through a second's wait, and after Resume one
        // second takes it to 4.
        Do("click Skip", "click Pause", "click Next", "wait 1");
        Assert.True(Active("Pause Panel"));
        Assert.Equal("5", Text("Countdown"));
        Do("click Resume", "wait 1");
        Assert.False(Active("Pause Panel"));
        Assert.Equal("4", Text("Countdown"));
    }

    [Fact]
    public void SkipCompletesOnlyWhileTheNetworkIsReachable()
    {
        // Reachability and the quitting handler are static, so both are set back within the test.
        // Without a network, Skip shows No Internet instead of completing.
        Application.internetReachability = NetworkReachability.NotReachable;
        Do("click Skip");
        Assert.False(Active("Complete Panel"));
        Assert.True(Active("No Internet"));
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Do("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Do("click Skip");
        Assert.False(Active("No Internet"));
        Assert.True(Active("Complete Panel"));
    }

    [Fact]
    public void ControlsHideWhileTheCameraIsHeld()
    {
        Do("wait 2");
        Assert.Equal(0, Get<CanvasGroup>("Controls").alpha);
        // Execute returns this message for a control that can't be clicked. Shop is blocked during
        // the dialogue and Skip while the shop is open, with the controls' alpha at 0.
        Assert.Equal("Shop can't be clicked", Game.Execute("click Shop"));
        Do("click \"Skip Dialogue\"");
        Assert.Equal("Shop can't be clicked", Game.Execute("click Shop"));
        Do("click Tap", "click Tap", "wait 6.5", "click Shop");
        Assert.Equal(0, Get<CanvasGroup>("Controls").alpha);
        Assert.Equal("Skip can't be clicked", Game.Execute("click Skip"));
        Do("click \"Close Shop\"");
        Assert.Equal(1, Get<CanvasGroup>("Controls").alpha);
        Do("click Skip");
    }
}
