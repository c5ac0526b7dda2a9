using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game on the example's scene, with the network reachable.
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Game.Load();
    }

    // Loads the scene again over a saved game that holds these values.
    protected static void LoadSaved(params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Game.Load();
    }

    // Plays the commands as the player types them; each must be taken.
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Game.Execute(command));
    }

    // Clicks a shop item's button, picked by its picture as the player would.
    protected static void ClickItem(string item)
    {
        var items = Game.Screen().Split('\n').Where(l => l.Contains("Item(Clone)") && l.EndsWith("[button]")).ToList();
        int n = items.FindIndex(l => l.Contains("<" + item + ">")) + 1;
        Assert.True(n > 0, item + " is not offered");
        Do($"click \"Item(Clone)\" {n}");
    }

    protected static bool Active(string name) => Game.Find(name).activeInHierarchy;

    protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;

    protected static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
}
