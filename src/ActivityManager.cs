/*
 * Keeps the first-awakened instance as a singleton, takes every child of Activities as an
 * activity, and enables only the one at the index SaveManager stores. Init must run once
 * SaveManager.Instance exists. Init also loads five trigger flags from PlayerPrefs; the
 * setPrefForTrigger methods write those keys without touching the cached fields.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActivityManager : MonoBehaviour
{
    /// <InitialSettings>
    private static ActivityManager _Instance;
    ///</InitialSettings>

    public static ActivityManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    public GameObject Activities;
    public GameObject[] Activity;
    public Activity currentActivity;
    public int checkTrigger;
    public int checkTrigger2;
    public int checkTrigger3;
    public int checkTrigger4;
    public int checkTrigger5;

    private SaveManager saveManager;

    private void Awake()
    {
        // A later instance leaves the static reference on the first one and is not destroyed.
        if (!_Instance)
        {
            _Instance = this;
        }
    }

    public void Init()
    {
        GetReferences();
        GetActivities();
        NextActivity();
        checkTrigger = PlayerPrefs.GetInt("TriggersOpen");
        checkTrigger2 = PlayerPrefs.GetInt("TriggersOpen2");
        checkTrigger3 = PlayerPrefs.GetInt("TriggersOpen3");
        checkTrigger4 = PlayerPrefs.GetInt("TriggersOpen4");
        checkTrigger5 = PlayerPrefs.GetInt("TriggersOpen5");
    }

    private void GetReferences()
    {
        saveManager = SaveManager.Instance;
    }
    private void GetActivities()
    {
        // Array order follows the sibling order of the direct children of Activities, so
        // saveManager.Activity is a sibling position.
        Activity = new GameObject[Activities.transform.childCount];
        for (int i =0; i< Activity.Length; i++)
        {
            Activity[i] = Activities.transform.GetChild(i).gameObject;
        }
    }

    public void setPrefForTrigger1(int pref)
    {
        PlayerPrefs.SetInt("TriggersOpen", pref);
    }
    public void setPrefForTrigger2(int pref)
    {
        PlayerPrefs.SetInt("TriggersOpen2", pref);
    }
    public void setPrefForTrigger3(int pref)
    {
        PlayerPrefs.SetInt("TriggersOpen3", pref);
    }
    public void setPrefForTrigger4(int pref)
    {
        PlayerPrefs.SetInt("TriggersOpen4", pref);
    }
    public void setPrefForTrigger5(int pref)
    {
        PlayerPrefs.SetInt("TriggersOpen5", pref);
    }
    public void NextActivity()
    {
        for (int i = 0; i < Activity.Length; i++)
        {
            Activity[i].SetActive(false);
        }
        // An index outside 0 to childCount-1 throws here.
        Activity[saveManager.Activity].SetActive(true);
        currentActivity = Activity[saveManager.Activity].GetComponent<Activity>();
    }

    public void NexActivityUnlock()
    {
        // The unlock counter advances only when the current activity is the furthest one unlocked.
        // For example, Activity 3 with UnlockActivity 3 gives 4, while replaying activity 1 leaves
        // it at 3.
        if (saveManager.Activity == PlayerPrefs.GetInt("UnlockActivity"))
        {
            PlayerPrefs.SetInt("UnlockActivity", PlayerPrefs.GetInt("UnlockActivity") + 1);
        }
    }

    public void NexActivityUnlock(int i)
    {
        // This only stores the index; NextActivity must run to show it.
        saveManager.Activity = i;
    }
}
