/*
 * Tests the shop and wardrobe panels, picking items through the Play helpers by their on-screen
 * pictures and checking prices, cash, ownership and what the character wears.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    static CustomizableItem Item(string name) => Get<CustomizableItem>(name);

    /// <summary>
    /// Takes each listed item's name from between its first pair of angle brackets, the same text
    /// ClickItem matches.
    /// </summary>
    static string[] Offered() => Game.Screen().Split('\n').Where(l => l.Contains("Item(Clone)")).Select(l => l.Split('<', '>')[1]).ToArray();

    [Fact]
    public void BuyingAsksFirstThenPaysOwnsAndEquipsTheHead()
    {
        // 100 covers the $50 Hat; Cancel must leave cash and ownership untouched before OK pays.
        LoadSaved(("Cash", 100));
        Do("click Shop");
        ClickItem("Hat");
        Assert.True(Active("Hat"));
        Assert.Equal("$50", Text("Price"));
        Do("click ShopAction");
        Assert.Equal("Are You Sure..??", Text("Message"));
        Do("click Cancel");
        Assert.False(Active("Message Panel"));
        Assert.Equal("$100", Text("Cash"));
        Assert.False(Item("Hat").isPurchased);
        Do("click ShopAction", "click OK");
        Assert.False(Active("Message Panel"));
        Assert.Equal("$50", Text("Cash"));
        Assert.True(Item("Hat").isPurchased);
        Assert.True(Item("Hat").isEquip);
        Assert.False(Active("Cap"));
        Assert.Equal("owned", Text("Price"));
    }

    [Fact]
    public void TooLittleCashShowsNotEnoughCashAndBuysNothing()
    {
        // 100 is short of the Helmet's price, so the confirmation turns into a red warning with
        // Cancel hidden.
        LoadSaved(("Cash", 100));
        Do("click Shop");
        ClickItem("Helmet");
        Do("click ShopAction", "click OK");
        Assert.True(Active("Message Panel"));
        Assert.Equal("Not Enough Cash", Text("Message"));
        Assert.Equal(Color.red, Get<TMPro.TextMeshProUGUI>("Message").color);
        Assert.False(Active("Cancel"));
        Assert.Equal("$100", Text("Cash"));
        Assert.False(Item("Helmet").isPurchased);
        Do("click OK");
        Assert.False(Active("Message Panel"));
    }

    [Fact]
    public void WardrobeListsOwnedItemsOnlyAndCloseShopPutsBackAPreview()
    {
        LoadSaved(("Cash", 50));
        Do("click Shop");
        ClickItem("Hat");
        // Cap counts as owned without a purchase, so the wardrobe lists it beside the bought Hat.
        Do("click ShopAction", "click OK", "click \"Close Shop\"", "click Wardrobe");
        Assert.Equal(new[] { "Cap", "Hat" }, Offered().OrderBy(n => n));
        ClickItem("Cap");
        Assert.True(Active("Cap"));
        Assert.False(Active("Hat"));
        // Closing after previewing the Cap puts the equipped Hat back on.
        Do("click \"Close Shop\"");
        Assert.False(Active("Shop Panel"));
        Assert.True(Active("Hat"));
        Assert.False(Active("Cap"));
    }

    [Fact]
    public void EquippingABodyItemSetsTheBodyWeight()
    {
        // 150 buys Strong exactly; buying does not equip a body item, the button then reads Equip,
        // and a second click equips it.
        LoadSaved(("Cash", 150));
        Do("click Shop", "click \"Body Tab\"");
        Assert.Equal(new[] { "Slim", "Strong" }, Offered().OrderBy(n => n));
        ClickItem("Strong");
        Do("click ShopAction", "click OK");
        Assert.Equal("$0", Text("Cash"));
        Assert.False(Item("Strong").isEquip);
        Assert.Equal("Equip", Text("Label"));
        Do("click ShopAction", "click \"Close Shop\"");
        Assert.True(Item("Strong").isEquip);
        // Equipping Strong sets the body mesh's first blend shape to 80.
        Assert.Equal(80, Get<SkinnedMeshRenderer>("Body Mesh").GetBlendShapeWeight(0));
    }
}
