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

    // Plays the commands as the player types them; each must be taken.
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Equal("", Game.Execute(command));
    }

    protected static string Text(string name) => Get<TextMeshProUGUI>(name).text;

    protected static T Get<T>(string name) => Game.Find(name).GetComponent<T>();
}
