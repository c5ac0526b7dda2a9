/*
 * Singleton that starts the game and exposes actions for scene events and other managers. Start
 * runs GameInit, which calls each manager's Init in a fixed order and then picks the saved bus
 * set. The bus helpers move, show or enable the currentBus and timelineBus chosen in PlayerInit,
 * so they need GameInit to have run first. PauseAdds, LevelCompletedAds, RewardedAds and
 * GoogleAnalytic catch any exception and only print a message.
 */
using Demo.Scripts.Runtime;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Managers The Main Procesees Of Game.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager _Instance;
    public static GameManager Instance { get { return _Instance; } }


    [Header("<-----Player---->")]
    public Animator Player;

    //Awake Is Called When Object Instantiate For The First Time 
    void Awake()
    {
        if (!_Instance) _Instance = this;
    }

    //Called at the Start of Script Execution.Initialize.
    void Start()
    {
        GameInit();
        AdViewTest.instance.Hidee();
        AddsCalling.LoadFbInterstitial();
    }

   
    void GameInit()
    {
        // Runs after every Awake has set its singleton; CameraManager.Init must come before any
        // Focus or Drive call, which use the references it sets.
        CameraManager.Instance.Init();
        UIManager.Instance.Init();
        SaveManager.Instance.Init();
        CustomizationManager.Instance.Init();
        DialogueManager.Instance.Init();
        ActivityManager.Instance.Init();
        TimelineManager.Instance.Init();
        PlayerInit();
    }

    public GameObject[] BusesForPlayer;
    public GameObject[] BusesForTImeLines;
    public GameObject[] passengesList;
    public GameObject[] Drivers;
    public GameObject[] TriggersForBus;
    public GameObject[] TriggersForMsg;
    GameObject currentBus;
    GameObject timelineBus;
    GameObject passengers;
    GameObject Driver;
    /// <summary>
    /// SelectedBus is 1-based and defaults to 1, so the four arrays are parallel and indexed with
    /// it minus 1: SelectedBus 2 picks index 1 from each. A saved 0 or a value past an array's end
    /// throws.
    /// </summary>
    void PlayerInit()
    {
        //-->Based On Int

        currentBus = BusesForPlayer[PlayerPrefs.GetInt("SelectedBus", 1) - 1];
        timelineBus = BusesForTImeLines[PlayerPrefs.GetInt("SelectedBus", 1) - 1];
        passengers = passengesList[PlayerPrefs.GetInt("SelectedBus", 1) - 1];
        Driver = Drivers[PlayerPrefs.GetInt("SelectedBus", 1) - 1];
    }


    public void SetPlayerRotationAndPosition(Transform t)
    {
        Player.transform.SetPositionAndRotation(t.position, t.rotation);
    }

    public void UnParent(Transform t)
    {
        // Assigning parent keeps t's world position and rotation.
        t.parent = null;
    }

    public void SetTimeScale(float t)
    {
        Time.timeScale = t;
    }

    public void GoogleAnalytic(string Msg)
    {
        try
        {
            Debug.Log(Msg);
            GoogleAnalyticsV4.instance.LogScreen(Msg);
        }
        catch
        {
            Debug.Log("Analytic Error");
        }
    }

    #region Pause_Add
    public void PauseAdds()
    {
        try
        {
            print("PauseAddsCalled");
            AddsCalling.Pause();
        }
        catch
        {
            print("PauseAdds");
        }
    }
    #endregion

    #region Level_Completed_Add
    public void LevelCompletedAds()
    {
        try
        {
            print("LevelCompletedAdsCalled");
            AddsCalling.LevelCompleted();
        }
        catch
        {
            print("LevelCompletedAds");
        }
    }
    #endregion

    #region Rewarded_Video_Add
    public void RewardedAds()
    {
        try
        {
            print("RewardedVideoCalled");
            AddsCalling.RewardedVideo();
        }
        catch
        {
            print("RewardedVideo");
        }
    }
    #endregion
    #region Skip_Level
    public void skip()
    {
        GoogleAnalyticsV4.instance.LogScreen("Skipped Level # " + SaveManager.Instance.Activity);
        // Only with a reported network connection: plays a rewarded ad and completes the current
        // activity at once, ignoring any exception.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            try
            {
                RewardedAds();
                ActivityManager.Instance.currentActivity.ActivityComplete();
            }
            catch { }
        }
    }
    #endregion
    [HideInInspector]
    public int DoubleXCash;
    public void DoubleCash()
    {
        // Displays twice DoubleXCash but adds DoubleXCash once to the saved total.
        UIManager.Instance.ActivityCompleteCashTxt.text = "$" + DoubleXCash * 2;
        SaveManager.Instance.AddCash(DoubleXCash);
    }


    public void setPlayerPrefs(int num)
    {
        // PlayerInit reads this value on the next GameInit; it must be 1-based.
        PlayerPrefs.SetInt("SelectedBus", num);


    }
    public void setBusPosition(Transform pos)
    {
        // Hands the bus to the car camera and enables its controller before placing it.
        CameraManager.Instance.CarCamera.SetPlayerCar(currentBus);
        currentBus.GetComponent<RCC_CarControllerV3>().enabled = true;
        print(currentBus.name);
        currentBus.transform.position = pos.position;
        currentBus.transform.rotation = pos.rotation;
    }
    public void setBusPosWithoutCam(Transform position)
    {
        currentBus.transform.position = position.position;
        currentBus.transform.rotation = position.rotation;
    }

    /// <summary>
    /// The timeline bus is shown and placed without enabling a car controller.
    /// </summary>
    public void setPositionWithoutRCC(Transform position)
    {
        timelineBus.SetActive(true);
        timelineBus.transform.position = position.position;
        timelineBus.transform.rotation = position.rotation;
    }

    public void statusofCurrentBus(bool state)
    {
        currentBus.SetActive(state);
    }
    public void setT_BusPos(bool status)
    {
        timelineBus.SetActive(status);

    }
    public void setRCCTarget()
    {
        CameraManager.Instance.CarCamera.SetPlayerCar(currentBus);
    }
    public void onPasengersAndDriver()
    {
        passengers.SetActive(true);
        Driver.SetActive(true);
    }
    public void checkTriggers()
    {
        // checkTrigger must equal 1 to open the first bus trigger and hide its message trigger.
        if (ActivityManager.Instance.checkTrigger == 1)
        {
            TriggersForBus[0].SetActive(true);
            TriggersForMsg[0].SetActive(false);
        }
        // Each branch reads its own saved flag and compares it with its number; each index in
        // TriggersForBus and TriggersForMsg must exist for its branch.
        if (ActivityManager.Instance.checkTrigger2 == 2)
        {
            TriggersForBus[1].SetActive(true);
            TriggersForMsg[1].SetActive(false);
        }
        if (ActivityManager.Instance.checkTrigger3 == 3)
        {
            TriggersForBus[2].SetActive(true);
            TriggersForMsg[2].SetActive(false);
        }
        if (ActivityManager.Instance.checkTrigger4 == 4)
        {
            TriggersForBus[3].SetActive(true);
            TriggersForMsg[3].SetActive(false);
        }
        if (ActivityManager.Instance.checkTrigger5 == 5)
        {
            TriggersForBus[4].SetActive(true);
            TriggersForMsg[4].SetActive(false);
        }

    }
    public void setKinametic(bool status)
    {
        // True freezes the bus's physics so it can be placed without physics moving it.
        currentBus.GetComponent<Rigidbody>().isKinematic = status;
    }
}
