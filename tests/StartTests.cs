/*
 * A fresh game opens at 7:00 AM with no cash and names Mom after waiting.
 */
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void GameStartsIntoTheSavedActivity()
    {
        Assert.Equal("7:00 AM", Text("Timer"));
        Assert.Equal("$0", Text("Cash"));
        Do("wait 1");
        Assert.Equal("Mom", Text("Name"));
    }
}
