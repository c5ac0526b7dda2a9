using UnityEngine;

/// <summary>
/// Switches the lighting to the activity's time of day.
/// </summary>
public class TimeManager : MonoBehaviour
{
    static TimeManager _Instance; //< Singelton Reference >//
    public static TimeManager Instance { get { return _Instance; } }

    // One lighting object per TimeSettings value, in its order.
    public GameObject[] Lights;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    public void SetTime(TimeSettings time)
    {
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].SetActive(i == (int)time);
        }
    }
}
