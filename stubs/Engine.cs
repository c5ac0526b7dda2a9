// Stand-in for UnityEngine's services (Time, Debug, PlayerPrefs, Application) and its components with
// plain state (Animator, AudioSource, Camera, Rigidbody, renderers, CanvasGroup). Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        // Every frame is a step of 0.02 s of game time, scaled.
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
    }

    // Kept in a text file beside the running program, one "key<TAB>value" a line.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        /// <summary>
        /// Rewrites the whole file on every SetInt, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reachability;

        // The machine's own network state, unless a test has set one.
        public static NetworkReachability internetReachability
        {
            get => reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reachability = value;
        }

        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and stops nothing, unlike a Unity player, which exits; Game.Main
        /// ends its loop when it sees the flag.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Camera : Behaviour { }
    public class Rigidbody : Component { public bool isKinematic; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        public float speed = 1;
        public bool applyRootMotion;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => GetInteger(name) != 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out int v) ? v : 0;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Logs the clip's name instead of playing any sound, unlike Unity.
        /// </summary>
        public void Play() => Debug.Log("(sound) " + (clip ? clip.name : "none"));
    }

    public class SkinnedMeshRenderer : Component
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;
        public float GetBlendShapeWeight(int index) => weights.TryGetValue(index, out float v) ? v : 0;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("(particles) " + name);
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
