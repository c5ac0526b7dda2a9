/*
 * Checks rules for cash, activity unlocks, head items and bus triggers on a saved game, through
 * both the screen and the saved values.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void CashAssignedIsAddedAndACostEqualToTheCashIsPaid()
    {
        // Cash equals the $50 Hat price, so paying must leave exactly zero on screen and in the
        // save.
        LoadSaved(("Cash", 50));
        Do("click Shop");
        ClickItem("Hat");
        Do("click ShopAction", "click OK");
        Assert.Equal("$0", Text("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
        Assert.True(Get<CustomizableItem>("Hat").isPurchased);
    }

    [Fact]
    public void ReplayingAnEarlierActivityUnlocksNothing()
    {
        LoadSaved(("UnlockActivity", 1));
        // With the unlock already at 1, skipping must not raise it.
        Do("click Skip");
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockActivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("Activity"));
    }

    [Fact]
    public void EquippingAHeadDropsThePurchaseOfTheOtherHeads()
    {
        // 550 buys the Hat and then the Helmet; the Helmet drops the Hat's purchase in memory and
        // in its saved key, yet Cap stays owned.
        LoadSaved(("Cash", 550));
        Do("click Shop");
        ClickItem("Hat");
        Do("click ShopAction", "click OK");
        Assert.True(Get<CustomizableItem>("Hat").isPurchased);
        ClickItem("Helmet");
        Do("click ShopAction", "click OK");
        Assert.True(Get<CustomizableItem>("Helmet").isEquip);
        Assert.False(Get<CustomizableItem>("Hat").isPurchased);
        Assert.Equal(0, PlayerPrefs.GetInt("Purchased HeadHat"));
        Assert.True(Get<CustomizableItem>("Cap").isPurchased);
    }

    [Fact]
    public void EachBusTriggerOpensOnItsOwnSavedFlag()
    {
        // Each flag holds its trigger's number; a flagged trigger shows Bus and hides Msg, and an
        // unflagged one does the reverse.
        LoadSaved(("TriggersOpen3", 3), ("TriggersOpen5", 5));
        Assert.True(Active("Bus Trigger 3"));
        Assert.False(Active("Msg Trigger 3"));
        Assert.True(Active("Bus Trigger 5"));
        Assert.False(Active("Bus Trigger 1"));
        Assert.False(Active("Bus Trigger 4"));
        Assert.True(Active("Msg Trigger 4"));
    }
}
