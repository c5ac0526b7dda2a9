using UnityEngine;

/// <summary>
/// Holds the cutscene timelines, which the scene turns on when one should play.
/// </summary>
public class TimelineManager : MonoBehaviour
{
    static TimelineManager _Instance; //< Singelton Reference >//
    public static TimelineManager Instance { get { return _Instance; } }

    public GameObject[] Timelines;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    //Called at the Start of Script Execution. No cutscene plays until one is turned on.
    public void Init()
    {
        for (int i = 0; i < Timelines.Length; i++)
        {
            Timelines[i].SetActive(false);
        }
    }
}
